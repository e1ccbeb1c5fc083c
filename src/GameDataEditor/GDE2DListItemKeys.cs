/*
 * Exposes two public static string fields holding item key names.
 */
using GameDataEditor;

namespace GameDataEditor
{
	public class GDE2DListItemKeys
	{
	 
		public static string TwoDList_DevItem = "DevItem";
		public static string TwoDListCustom_custom = "custom";
		
	}
}
