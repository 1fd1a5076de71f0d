/*
 * Lets a subclass receive the text of a properties file without handling files itself. The read
 * methods wrap the subclass's retrievePropertiesData in a ReadDataPredicate and pass it to the
 * DataProvider, which loads and decodes the bytes and then calls execute with the resulting
 * string. DataProvider must be assigned before either read method runs, because both dereference
 * it.
 */
using System;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	public abstract class PropertiesDataManager
	{
		protected abstract void retrievePropertiesData(Object fileString);

		public class ReadDataPredicate : com.objectspace.jgl.UnaryFunction
		{
			virtual public Object execute(Object obj)
			{
				EnclosingInstance.retrievePropertiesData(obj);
				// Returns true no matter what retrievePropertiesData did with the text.
				return true;
			}
			private PropertiesDataManager EnclosingInstance;

			public ReadDataPredicate(PropertiesDataManager propertiesDataManager)
			{
				EnclosingInstance = propertiesDataManager;
			}
		}

		protected void readCustomPropertiesFile(System.String customFileName, System.String localFileBaseName = null)
		{

			ReadDataPredicate predicate = new ReadDataPredicate(this);
			dataProvider.readCustomPropertiesFile(customFileName, predicate, localFileBaseName);
		}

		protected void readPropertiesFile(byte[] defaultPropertiesDataAsBytes, System.String customFileName, System.String localFileBaseName = null)
		{

			ReadDataPredicate predicate = new ReadDataPredicate(this);
			dataProvider.readPropertiesFile(defaultPropertiesDataAsBytes, customFileName, predicate, localFileBaseName);
		}

		private IPropertiesDataProvider dataProvider;

		public IPropertiesDataProvider DataProvider
		{
			get
			{
				return dataProvider;
			}
			set
			{
				dataProvider = value;
			}
		}
	}

}
