/*
 * Holds string keys for search criteria: paired _FROM and _TO bounds for creation, last modified,
 * last accessed and checked-out times, a pair of size bounds split into strictly-less-than and
 * greater-than-or-equal, a key for the item name and the wildcard pattern string.
 */
using System;

namespace com.renvonix.repository
{
	public class RenvonixSearchConstants
	{
		public const System.String ITEM_CREATION_TIME_FROM = "ITEM_CREATION_TIME_FROM";
		public const System.String ITEM_CREATION_TIME_TO = "ITEM_CREATION_TIME_TO";
		public const System.String ITEM_LAST_MODIFIED_TIME_FROM = "ITEM_LAST_MODIFIED_TIME_FROM";
		public const System.String ITEM_LAST_MODIFIED_TIME_TO = "ITEM_LAST_MODIFIED_TIME_TO";
		public const System.String ITEM_LAST_ACCESSED_TIME_FROM = "ITEM_LAST_ACCESSED_TIME_FROM";
		public const System.String ITEM_LAST_ACCESSED_TIME_TO = "ITEM_LAST_ACCESSED_TIME_TO";
		public const System.String ITEM_CHECKED_OUT_TIME_FROM = "ITEM_CHECKED_OUT_TIME_FROM";
		public const System.String ITEM_CHECKED_OUT_TIME_TO = "ITEM_CHECKED_OUT_TIME_TO";
		/// <summary>
		/// Unlike the other keys, whose values equal their own names, the item name key carries the
		/// value "__ItemName".
		/// </summary>
		public const System.String ITEM_NAME = "__ItemName";
		public const System.String ITEM_SIZE_LESS_THAN = "ITEM_SIZE_LESS_THAN";
		public const System.String ITEM_SIZE_GREATER_THAN_EQUAL_TO = "ITEM_SIZE_GREATER_THAN_EQUAL_TO";
		public const System.String WILD_CARD_SEARCH_STRING = "*";
	}
}
