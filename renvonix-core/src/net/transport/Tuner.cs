namespace com.renvonix.net.transport
{
	public
	sealed
	class	Tuner
	{
		/// <summary>
		/// Milliseconds per second. All timeouts here are in milliseconds.
		/// </summary>
		public const int	SECONDS	= 1000;
		/// <summary>
		/// 60 * 1000 = 60,000 ms.
		/// </summary>
		public static readonly
		int
		MINUTES	= 60 * SECONDS;

		// Delay to wait after the last receive to conclude that a lost of communications has occurred

		public
		static
		readonly
		int
		TIMEOUT_PROTOCOL	= 20 * SECONDS;					// 20 seconds

		public
		static
		readonly
		int
		TIMEOUT_INACTIVITY	= 15 * SECONDS;						// 15 seconds

		/// <summary>
		/// 45 * 1000 = 45,000 ms.
		/// </summary>
		public
		static
		readonly
		int
		TIMEOUT_RECONNECT	= 45 * SECONDS;						// 45 seconds---do not increase this!

		public
		static
		readonly
		int
		TIMEOUT_READONLY	= 15 * SECONDS;						// 15 Seconds

		/// <summary>
		/// 5 * 60,000 = 300,000 ms.
		/// </summary>
		public
		static
		readonly
		int
		TIMEOUT_PEER_TO_PEER	=  5 * MINUTES;					// 5 minutes

		/// <summary>
		/// 5 * 60,000 = 300,000 ms.
		/// </summary>
		public
		static
		readonly
		int
		TIMEOUT_BREADCRUMB	=  5 * MINUTES;						// 5 minutes


		/// <summary>
		/// Connection and write-attempt limits for HTTP, which are counts rather than times.
		/// </summary>
		public	const	int		HTTP_MAX_CONNECTIONS_CLIENT	=  8;
		public	const	int		HTTP_MAX_CONNECTIONS_SERVER	= 20;
		public	const	int		HTTP_MAX_WRITE_ATTEMPTS		=  5;

		/// <summary>
		/// 5 * 1000 = 5,000 ms.
		/// </summary>
		public
		static
		readonly
		int
		RECONNECT_DELAY	=  5 * SECONDS;						//  5 seconds

		public	const	int		STREAM_MAX_CONNECTION_ATTEMPTS	=  5;


	}
}
