namespace com.renvonix.design
{
	/// <summary>
	/// Summary description for IGeometryProducerFactory.
	/// </summary>
	public interface IGeometryProducerFactory
	{
		/// <summary>
		/// Builds the producer described by the given info holder.
		/// </summary>
		IGeometryProducer getGeometryProducer(GeometryInfoHolder geometryInfoHolder);
	}
}
