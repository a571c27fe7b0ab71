/*
 * Extension methods that build new HashSet, List, Dictionary and SortedDictionary instances,
 * passing each element (or each key and value) through GetOperationResult. Clone uses the
 * element's IClone implementation, and Variant uses its IVariant implementation. Elements without
 * the matching interface are added as they are, so reference types are then shared with the
 * source. A null source yields an empty collection.
 */
using System.Collections.Generic;

namespace Cyletix.Clone
{
	public static class CloneVariantUtils
	{
		public enum OperationType
		{
			Clone,
			Variant,
			None
		}

		/// <summary>
		/// Returns src itself when it does not implement IClone&lt;T&gt;.
		/// </summary>
		public static T TryGetClone<T>(T src)
		{
			var clone = src as IClone<T>;
			return clone != null ? clone.Clone() : src;
		}

		/// <summary>
		/// None, any unknown value, or an element lacking the requested interface returns src
		/// unchanged.
		/// </summary>
		static T GetOperationResult<T>(T src, OperationType operationType = OperationType.Clone)
		{
			var newItem = src;
			switch (operationType)
			{
				case OperationType.Clone:
					var clone = src as IClone<T>;
					if (clone != null)
					{
						newItem = clone.Clone();
					}

					break;

				case OperationType.Variant:
					var variant = src as IVariant<T>;
					if (variant != null)
					{
						newItem = variant.Variant();
					}

					break;
				case OperationType.None:
				default:
					break;
			}

			return newItem;
		}

		#region HashSet
		public static HashSet<T> Clone<T>(this HashSet<T> src)
		{
			return Operate(src);
		}

		public static HashSet<T> Variant<T>(this HashSet<T> src)
		{
			return Operate(src, OperationType.Variant);
		}

		static HashSet<T> Operate<T>(this HashSet<T> src,OperationType operationType = OperationType.Clone)
		{
			// The new set uses the default comparer, not the source's, and drops results equal to
			// one already added, so it can end up smaller than src.
			var newSet = new HashSet<T>();
			if (src == null)
				return newSet;

			foreach(var item in src)
			{
				newSet.Add(GetOperationResult(item,operationType));
			}

			return newSet;
		}
		#endregion

		#region List
		public static List<T> Clone<T>(this List<T> src)
		{
			return Operate(src);
		}

		public static List<T> Variant<T>(this List<T> src)
		{
			return Operate(src, OperationType.Variant);
		}

		static List<T> Operate<T>(this List<T> src, OperationType operationType = OperationType.Clone)
		{
			var newList = new List<T>();
			if (src == null)
				return newList;

			foreach(var item in src)
			{
				newList.Add(GetOperationResult(item, operationType));
			}

			return newList;
		}
		#endregion

		#region Dictionary
		public static Dictionary<T1, T2> Clone<T1, T2>(this Dictionary<T1, T2> src)
		{
			return Operate(src);
		}

		public static Dictionary<T1, T2> Variant<T1, T2>(this Dictionary<T1, T2> src)
		{
			return Operate(src, OperationType.Variant);
		}

		static Dictionary<T1, T2> Operate<T1, T2>(this Dictionary<T1, T2> src, OperationType operationType = OperationType.Clone)
		{
			var newDict = new Dictionary<T1, T2>();
			if (src == null)
				return newDict;

			foreach(var item in src)
			{
				// Dictionary.Add throws if two transformed keys compare equal, for example two
				// keys whose Variant returns equal values.
				newDict.Add(GetOperationResult(item.Key,operationType), GetOperationResult(item.Value,operationType));
			}

			return newDict;
		}
		#endregion

		#region SortedDictionary
		public static SortedDictionary<T1, T2> Clone<T1, T2>(this SortedDictionary<T1, T2> src)
		{
			return Operate(src);
		}

		public static SortedDictionary<T1, T2> Variant<T1, T2>(this SortedDictionary<T1, T2> src)
		{
			return Operate(src, OperationType.Variant);
		}

		static SortedDictionary<T1, T2> Operate<T1, T2>(this SortedDictionary<T1, T2> src, OperationType operationType = OperationType.Clone)
		{
			// Uses the default key comparer, so ordering may differ from a source built with a
			// custom comparer.
			var newDict = new SortedDictionary<T1, T2>();
			if (src == null)
				return newDict;

			foreach (var item in src)
			{
				newDict.Add(GetOperationResult(item.Key, operationType), GetOperationResult(item.Value, operationType));
			}

			return newDict;
		}
		#endregion
	}
}
