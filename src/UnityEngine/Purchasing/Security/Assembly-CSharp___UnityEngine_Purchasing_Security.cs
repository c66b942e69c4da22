/*
 * Declares three classes of identical shape in the UnityEngine.Purchasing.Security namespace, each
 * exposing a static Data() accessor and a static IsPopulated flag.
 */
using UnityEngine;
using UnityEngine.Purchasing.Security;
namespace UnityEngine.Purchasing.Security
{
	public class AppleStoreKitTestTangle
	{
		private static byte[] data;
		private static int[] order;
		private static int key;
		/// <summary>
		/// Readonly and assigned nowhere here, not even in the empty static constructor, so it
		/// keeps its default of false.
		/// </summary>
		public static readonly bool IsPopulated;
		public static byte[] Data()
		{
			return null;
		}
		static AppleStoreKitTestTangle()
		{
		}
	}
	public class AppleTangle
	{
		private static byte[] data;
		private static int[] order;
		private static int key;
		public static readonly bool IsPopulated;
		/// <summary>
		/// Returns null rather than an array, so callers must handle a null result.
		/// </summary>
		public static byte[] Data()
		{
			return null;
		}
		static AppleTangle()
		{
		}
	}
	public class GooglePlayTangle
	{
		private static byte[] data;
		private static int[] order;
		private static int key;
		public static readonly bool IsPopulated;
		public static byte[] Data()
		{
			return null;
		}
		static GooglePlayTangle()
		{
		}
	}
}
