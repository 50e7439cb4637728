/*
 * Declares a two-value enum and a static holder for project settings: languages, resolutions,
 * banner method and position, orientation, a loaded flag, and quality presets that each carry a
 * ram figure.
 */
namespace AMConfigsParser
{
	public enum TypeJson
	{
		ProjectInfo,
		BuildParams
	}

	static class AMProjectInfoInside
	{
		public struct CustomQualitySetting
		{
			public int ram;
			public int qualityLevel;
			public int masterTextureLimit;
		}
	
		public struct banPos
		{
			public string x;
			public string y;
		}

		public static string[] availableLanguages;
		public static string[] resolutions;
		public static string bannerMethod;
		public static banPos bannerPosition;
		public static string orientation;
		public static bool _loaded;
		public static CustomQualitySetting[] customQualitySettings;
	}
}
