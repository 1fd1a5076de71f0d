/*
 * Tests the networking layer while offline: the broker binding, looking up and unbinding a service
 * and publishing events about it, a remote file handing out a copy, and the network monitor's
 * enable switch. It also tests how four database programs' Main methods end. Each network test
 * first calls startOrb, which initializes the application context at most once under a lock and
 * then initializes the broker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.renvonix.net;
using com.renvonix.utils;
using Xunit;

namespace Core.Tests
{
	public class NetTests
	{
		private static void startOrb()
		{
			// The lock on the context type keeps tests running in parallel from initializing the
			// context twice.
			lock (typeof(ApplicationContext))
			{
				if (!ApplicationContext.ClassInitialized)
				{
					ApplicationContext.initializeClass(new ProblemReporter(), false);
				}
			}
			Orb.initializeClass();
		}

		private class Service : ServiceAdapter
		{
		}

		private class Subscriber : IOrbEventSubscriber
		{
			internal readonly List<OrbEvent> events = new List<OrbEvent>();

			/// <summary>
			/// Events may arrive on another thread, so each one is added under the lock, and the
			/// pulse wakes waitFor.
			/// </summary>
			public void onOrbEvent(OrbEvent orbEvent)
			{
				lock (events)
				{
					events.Add(orbEvent);
					Monitor.PulseAll(events);
				}
			}

			/// <summary>
			/// Waits in 100 ms slices until count events have arrived or 10 seconds have passed,
			/// then returns whether enough came.
			/// </summary>
			internal bool waitFor(int count)
			{
				DateTime deadline = DateTime.Now.AddSeconds(10);
				lock (events)
				{
					while (events.Count < count && DateTime.Now < deadline)
					{
						Monitor.Wait(events, 100);
					}
					return events.Count >= count;
				}
			}
		}

		[Fact]
		public void OrbOfflineBindsLooksUpUnbindsAndPublishesServiceEvents()
		{
			startOrb();
			Orb orb = Orb.Singleton;
			Subscriber subscriber = new Subscriber();
			orb.subscribeToEvents(subscriber, OrbEvent.TYPE_ADD_SERVICE | OrbEvent.TYPE_REMOVE_SERVICE, null);
			Service service = new Service();
			orb.bind(service, "NetTests.Service");
			Assert.Same(service, orb.lookup(null, "NetTests.Service"));
			// A second bind under the same name must throw and leave the first service bound.
			Assert.ThrowsAny<Exception>(() => orb.bind(new Service(), "NetTests.Service"));
			Assert.Same(service, orb.lookup(null, "NetTests.Service"));
			orb.unbind("NetTests.Service");
			Assert.Null(orb.lookup(null, "NetTests.Service"));
			// The bind and the unbind published one event each: the add event carries the service
			// object, the remove event only its name.
			Assert.True(subscriber.waitFor(2));
			orb.unsubscribeToEvents(subscriber, null);
			Assert.Equal(OrbEvent.TYPE_ADD_SERVICE, subscriber.events[0].type);
			Assert.Same(service, subscriber.events[0].service);
			Assert.Equal(OrbEvent.TYPE_REMOVE_SERVICE, subscriber.events[1].type);
			Assert.Equal("NetTests.Service", subscriber.events[1].marker);
			// No peer end point, standalone mode and zero bytes counted show that the broker did
			// no network traffic.
			Assert.Same(PeerEndPoint.NULL_PEER_END_POINT, orb.LocalPeerEndPoint);
			Assert.Equal(Orb.STANDALONE, orb.getMode());
			Assert.Equal(0L, orb.TotalBytesReceived + orb.TotalBytesSent);
		}

		[Fact]
		public void RemoteFileHandsOutATemporaryCopy()
		{
			startOrb();
			FileInfo source = new FileInfo(Path.GetTempFileName());
			try
			{
				File.WriteAllText(source.FullName, "part data");
				RemoteFile remoteFile = new RemoteFile(source);
				FileInfo copy = remoteFile.getFile();
				Assert.NotEqual(source.FullName, copy.FullName);
				Assert.Equal("part data", File.ReadAllText(copy.FullName));
				File.WriteAllText(copy.FullName, "changed");
				// The source keeps its text after the copy is written, so getFile hands out an
				// independent copy rather than the source file.
				Assert.Equal("part data", File.ReadAllText(source.FullName));
				Assert.Equal(source.FullName, remoteFile.sourceName);
				copy.Delete();
			}
			finally
			{
				source.Delete();
			}
		}

		[Fact]
		public void NetworkMonitorReportsStateAndNothingWhenDisabled()
		{
			startOrb();
			NetworkMonitor monitor = NetworkMonitor.Singleton;
			// Refreshes the state first, so the value read next is the current one.
			monitor.update(null, null);
			bool available = monitor.NetworkAvailable;
			// Disabling makes the monitor report no network; enabling it again must restore the
			// value read before.
			monitor.Enabled = false;
			Assert.False(monitor.NetworkAvailable);
			monitor.Enabled = true;
			Assert.Equal(available, monitor.NetworkAvailable);
		}

		[Fact]
		public void RetiredDatabaseProgramsEndInObsoleteException()
		{
			// CompoundFile's static offsets read a retired record size, so on Mono its Main ends in
			// the ObsoleteException wrapped by the type initializer.
			Action[] mains = {
				() => com.renvonix.database.Console.Main(new string[0]),
				() => com.renvonix.database.Test.Main(new string[0]),
				() => com.renvonix.database.Database.Main(new string[0]),
				() => com.renvonix.database.CompoundFile.Main(new string[0]) };
			// Record.Exception returns null when nothing is thrown, and calling GetBaseException
			// on that null also fails the test.
			foreach (Action main in mains)
			{
				Assert.IsType<ObsoleteException>(Record.Exception(main).GetBaseException());
			}
		}
	}
}
