/*
 * Holds one snapshot taken by PerformanceMonitor.update: its sequence number, memory and network
 * figures, GUI resource counts, free space per fixed drive, process counters from pdh and
 * name/value pairs for auxiliary counters. Every field is readonly and set once by the single
 * constructor, in parameter order. The two arrays are stored as given; readonly fixes the
 * references but not their elements, so the monitor passes a cloned drive array and a newly built
 * auxiliary array for each event. PerformanceMonitor.query compares sequence against a caller's
 * last seen value.
 */
using System;

namespace com.renvonix.utils
{
	/// <summary>
	/// Description of PerformanceEvent.
	/// </summary>
	
	[Serializable()]
	public sealed class PerformanceEvent 
	{
		private const long serialVersionUID = 5;
	
		public readonly long sequence;
		
		public readonly int threadPoolThreadCount;
		public readonly long vmTotalMemory;
		public readonly long vmFreeMemory;
		public readonly long networkInCount;
		public readonly long networkOutCount;
		public readonly long gdiResourceCount;
		public readonly long userResourceCount;
		public readonly DiskDriveInfo[] diskDriveInfo;
		
		public readonly int processPercentProcessorTime;
		public readonly int processHandleCount;
		public readonly int processThreadCount;
		public readonly int processWorkingSet;
		public readonly int processWorkingSetPeak;
		public readonly NameValuePair[] auxiliaryCounters;
		
		
		public PerformanceEvent(long sequence, int threadPoolThreadCount, long vmTotalMemory,
		                        long vmFreeMemory, long networkInCount, long networkOutCount, long gdiResourceCount,
		                        long userResourceCount, DiskDriveInfo[] diskDriveInfo,
		                        int processPercentProcessorTime, int processHandleCount, int processThreadCount,
		                        int processWorkingSet, int processWorkingSetPeak, NameValuePair[] auxiliaryCounters)
		{
			this.sequence = sequence;
			
			this.threadPoolThreadCount = threadPoolThreadCount;
			this.vmTotalMemory = vmTotalMemory;
			this.vmFreeMemory = vmFreeMemory;
			this.networkInCount = networkInCount;
			this.networkOutCount = networkOutCount;
			this.gdiResourceCount = gdiResourceCount;
			this.userResourceCount = userResourceCount;
			this.diskDriveInfo = diskDriveInfo;
			
			this.processPercentProcessorTime = processPercentProcessorTime;
			this.processHandleCount = processHandleCount;
			this.processThreadCount = processThreadCount;
			this.processWorkingSet = processWorkingSet;
			this.processWorkingSetPeak = processWorkingSetPeak;
			this.auxiliaryCounters = auxiliaryCounters;
		}
	}
}
