/*
 * Base contract that the projected segment, vertex, trail segment and silhouette edge interfaces
 * extend. It gives the owning drawing view, the member's Guid, and yes/no answers about markup
 * ownership and section cutting.
 */
using System;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.design;
using com.renvonix.parametrics;
using com.renvonix.repository;
using com.renvonix.utils;

namespace com.renvonix.drawing
{
	public interface IProjectedObject : IRemote
	{
		IDrawingView DrawingView
		{
			get;
		}

		bool isOwningViewMarkup();

		bool canSectionCut();

		com.renvonix.utils.Guid MemberGuid
		{
			get;
		}
	}
}
