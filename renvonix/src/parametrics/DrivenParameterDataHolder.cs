/*
 * Pairs a parameter value with the external driver that supplies it; both are set once in the
 * constructor and only read afterwards.
 */
using System;

namespace com.renvonix.parametrics
{

	[Serializable]
	public class DrivenParameterDataHolder
	{
		virtual public object ParameterValue
		{
			get
			{
				return parameterValue;
			}
			
		}
		virtual public ExternalParameterDriver ExternalDriver
		{
			get
			{
				return externalDriver;
			}
			
		}
		private object parameterValue;
		private ExternalParameterDriver externalDriver;
		
		public DrivenParameterDataHolder(object parameterValue, ExternalParameterDriver externalDriver)
		{
			this.parameterValue = parameterValue;
			this.externalDriver = externalDriver;
		}
	}
}
