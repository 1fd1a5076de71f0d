/*
 * Extends a part configuration with name production, exposing a current activation state and the
 * id of the base configuration it builds on.
 */
namespace com.renvonix.design
{
	using INameProducer = com.renvonix.utils.INameProducer;

    ////////////////////////////////////////////////////////////////////////////////////////////////
    // Interface IDesignPartAssmFeaturesConfiguration:
    //
    public interface IDesignPartAssmFeaturesConfiguration : IDesignPartConfiguration, INameProducer
    {
        IDesignState ActivationCurrentState { get; }
		int BaseConfigID { get; }
    }


}
