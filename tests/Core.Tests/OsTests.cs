/*
 * Writes generic credentials into the store that the test environment sets up and runs
 * CredentialManager's command-line Main with its console output captured. The tests check listing
 * and removal by a wildcard filter, and the error from removing a credential twice.
 */
using System;
using com.renvonix.os;
using com.renvonix.utils.windows;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// CredentialManager's command-line jobs against the credential-store stand-in.
    /// </summary>
    public class OsTests
    {
        public OsTests()
        {
            CoreTestEnvironment.Ensure();
        }

        /// <summary>
        /// Adds one generic credential persisted for the local machine; CredWrite must report
        /// success.
        /// </summary>
        private static void write(string target, string user)
        {
            _CREDENTIAL credential = new _CREDENTIAL();
            credential.Type = CredentialManager.CRED_TYPE_GENERIC;
            credential.TargetName = target;
            credential.UserName = user;
            credential.Persist = CredentialManager.CRED_PERSIST_LOCAL_MACHINE;
            Assert.True(CredentialManager.CredWrite(credential, 0));
        }

        private static string run(params string[] args)
        {
            return CoreTestEnvironment.Capture(() => CredentialManager.Main(args));
        }

        [Fact]
        public void CredentialManagerListsAndRemovesByFilter()
        {
            // The store lasts for the whole test process, so these targets must not be used by
            // other tests, or the counts checked below change.
            write("pdm:alpha", "ann");
            write("pdm:beta", "bob");
            write("other", "carl");

            // The filter matches the two targets starting with pdm: and not the third, and the
            // header line reports the match count.
            string listed = run("-l", "pdm:*");
            Assert.Contains("Credentials matching filter pdm:* (2):", listed);
            Assert.Contains("Target Name:     pdm:alpha", listed);
            Assert.Contains("UserName:        bob", listed);
            Assert.DoesNotContain("carl", listed);

            string removed = run("-r", "pdm:*");
            Assert.Contains("Removing pdm:alpha...", removed);
            Assert.Contains("Removing pdm:beta...", removed);
            CredentialManager manager = new CredentialManager();
            // Only the matching targets were removed, and the other one is still there.
            Assert.Empty(manager.getCredentials("pdm:*"));
            Assert.Single(manager.getCredentials("other"));
        }

        [Fact]
        public void RemovingAGoneCredentialFails()
        {
            write("gone", "dan");
            CredentialManager manager = new CredentialManager();
            Credential credential = manager.getCredentials("gone")[0];
            manager.removeCredential(credential);

            // The credential is already gone, so the second removal must fail with a
            // Win32Exception.
            Assert.Throws<System.ComponentModel.Win32Exception>(() => manager.removeCredential(credential));
        }
    }
}
