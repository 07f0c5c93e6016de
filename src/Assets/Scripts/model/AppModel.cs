/*
 * Static, application-wide state shared by the configurator's scripts: asset source URLs, the
 * chosen variant and net price, and the current view. It also holds bundle URLs, ids and loaded
 * bundles for each section, and status flags.
 */
using System.Collections.Generic;
using UnityEngine;
using components;

namespace model
{
		public static class AppModel
		{
#region globalConsts
			public static string sBuildType			= "STANDALONE";
			public static string sBaseURL			= "jar:file://" + Application.dataPath + "!/assets/android";
			public static string sEndPoint			= string.Empty;
			public static string sJsonURL			= "/assets/vw.json";
			
			public static Variant		pCurrentVariant;
			public static float			fNetPrice		= 0;
			public static ECurrentView	eView			= ECurrentView.eCurrentView_Exterior;
			public static EInteriorState eInteriorState = EInteriorState.eInteriorState_Free;
#endregion

			public static List<Variant> aVariants 			= new List<Variant>();
			public static bool bIsDebug 					= true;
#region BundleInformation
			//exterior
			public static string sBundleURL 				= string.Empty;
			/// <summary>
			/// Each bundle id starts at -1 and each URL starts empty until other code assigns them.
			/// </summary>
			public static int iBundleId						= -1;
			
			//interior
			public static string sInteriorBundleURL 		= string.Empty;
			public static int iInteriorBundleId 			= -1;
			
			//accessory
			public static string sAccessoryBundleURL 		= string.Empty;
			public static int iAccessoryBundleId 			= -1;
			
			//asset bundles
			public static AssetBundle asset_Exterior; 
			public static AssetBundle asset_Interior;
			public static AssetBundle asset_Accessories;
#endregion

#region debuggingAssitance
			public static bool bGUI_Clicked					= false;
			public static bool bShouldStopOtherScripts		= false;
			
			public static bool bExteriorLoaded				= false;
			public static bool bInteriorLoaded				= false;
			public static bool bEnvironmentLoaded			= false;
			public static bool bAccessoriesLoaded			= false;
#endregion
		}
}
