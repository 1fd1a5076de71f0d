using System;


namespace com.renvonix.utils
{
    /// <summary>This class is not intended to be subclassed.
    /// </summary>
    public sealed class Encryptor : IEncryptor, com.renvonix.net.IRemote
    {
        private const string TEXT_ENCODING = "UTF8";

        private decimal myKeyAgreementBase;						// Public key exchange base.
        private decimal myKeyAgreementX;							// Private key exchange.
        private decimal myModulus;								// Public key exchange modulus.
        private decimal myKeyAgreementY;							// Public key exchange value (base raised to X-power Mod Modulus)
        private System.Random random = new System.Random();

        public Encryptor()
        {
            myKeyAgreementX = random.Next(1, int.MaxValue);
        }

        /// <summary>Returns the key agreement values of this Encryptor. The key array is 3 elements long; the order of the keys is
        /// myModulus, myKeyAgreementBase, myKeyAgreementY.
        /// </summary>
        public decimal[] doKeyAgreementWithRespectToSelf()
        {
            return new decimal[] { myModulus, myKeyAgreementBase, myKeyAgreementY };
        }

        /// <summary>Supplies this Encryptor with "public key" exchange data from
        /// the Caller.</summary>
        ///
        /// <param name="callerModulus">Callers public Modulus.</param>
        /// <param name="callerKeyAgreementBase">Callers public Key Agreement Base.</param>
        public decimal doKeyAgreementWithRespectToCaller(decimal callerModulus, decimal callerKeyAgreementBase)
        {
            System.Numerics.BigInteger temp1 = new System.Numerics.BigInteger(callerKeyAgreementBase);
            System.Numerics.BigInteger temp2 = new System.Numerics.BigInteger(myKeyAgreementX);
            System.Numerics.BigInteger temp3 = new System.Numerics.BigInteger(callerModulus);
            System.Numerics.BigInteger temp4 = System.Numerics.BigInteger.ModPow(temp1, temp2, temp3);
            decimal d = (decimal) temp4;
            return d;
        }

        /// <summary>Fashions a byte array from a <code>String</code>.</summary>
        private sbyte[] rawStringToBytes(string str)
        {
            int length = str.Length;
            sbyte[] bytes = new sbyte[length];

            for (int i = 0; i < length; i++)
            {
                bytes[i] = (sbyte)str[i];
            }

            return bytes;
        }

        /// <summary>Fashions a <code>String</code> from a byte array.</summary>
        private string rawBytesToString(sbyte[] bytes)
        {
            System.String str = "";

            for (int i = 0; i < bytes.Length; i++)
            {
                str += (char)bytes[i];
            }

            return str;
        }
    }
}
