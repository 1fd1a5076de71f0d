/*
 * A transport Message carrying an array of ForeignDomain entries and a breadcrumb. It has a
 * constructor that reads a NetDataInputStream to pair with toStream, and both constructors and
 * toStream throw ObsoleteException.
 */
using System;
using com.renvonix.utils;
using com.renvonix.net.core;
using Guid = com.renvonix.utils.Guid;

namespace com.renvonix.net.transport
{
	public
	sealed
	class	ReportForeignDomainsMessage	: Message,
				ITransportMessage
	{
		public
		ReportForeignDomainsMessage(
			PeerEndPoint		sourcePeerEndPoint,
			PeerEndPoint		destinationPeerEndPoint,
			ForeignDomain[]		foreignDomains,
			Guid				breadcrumb)
			: base(sourcePeerEndPoint, destinationPeerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		ReportForeignDomainsMessage(
			NetDataInputStream	stream)
			: base(stream)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		override
		void
		toStream(
			NetDataOutputStream	stream)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		// IClonable

		public
		override
		Object
		Clone()
		{
			return null;
		}


		public		ForeignDomain[]		foreignDomains;
		/// <summary>
		/// Guid here is com.renvonix.utils.Guid through the using alias, not System.Guid.
		/// </summary>
		public		Guid				breadcrumb;
	}
}
