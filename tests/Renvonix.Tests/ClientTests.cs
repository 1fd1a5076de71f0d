/*
 * Runs the client entry point and checks that it leaves the process-wide application context and
 * orb shut down, installs the geometry calculators, and appends a start line to its log. The
 * collection definition groups every test that shares that context, with parallel runs turned off.
 */
using System;
using System.IO;
using com.renvonix.app;
using com.renvonix.net;
using com.renvonix.utils;
using Xunit;

namespace Renvonix.Tests
{
	/// <summary>Tests that start or share the process-wide application context.</summary>
	[CollectionDefinition(ClientTests.CONTEXT, DisableParallelization = true)]
	public class ApplicationContextCollection
	{
	}

	[Collection(CONTEXT)]
	public class ClientTests
	{
		public const string CONTEXT = "ApplicationContext";

		// The client start sets up context, log, orb and calculators, then takes them down.
		[Fact]
		public void ClientStartsAndTerminates()
		{
			// Tears down a context left by an earlier test so Main starts from scratch.
			if (ApplicationContext.ClassInitialized)
			{
				Orb.terminate();
				ApplicationContext.terminate();
			}
			string log = Path.Combine(ApplicationContext.RoamingProfileProductDataPath, Client.LOG_FILE_NAME);
			// Records the log's current length so that only text appended by this run is read.
			long before = File.Exists(log) ? new FileInfo(log).Length : 0;

			Client.Main(new[] { "a", "b" });

			Assert.False(ApplicationContext.ClassInitialized);
			Assert.False(Orb.ClassInitialized);
			Assert.IsType<GeometryCalculatorUV>(CalculatorUV.Singleton);
			Assert.IsType<GeometryCalculatorXYZ>(CalculatorXYZ.Singleton);
			string written;
			// FileShare.ReadWrite lets the read open the log even if it is still held open for
			// writing.
			using (FileStream stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				stream.Seek(before, SeekOrigin.Begin);
				written = new StreamReader(stream).ReadToEnd();
			}
			Assert.Contains("Client started with 2 argument(s)", written);
		}
	}
}
