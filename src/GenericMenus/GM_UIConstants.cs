/*
 * Holds replaceable delegates for user level and cash with placeholder defaults, the screen enum
 * whose integer values index view positions, and a word-wrapping helper.
 */
using UnityEngine;
using System;

namespace GenericMenus{
	public static class GM_UIConstants{
		
		public static Func<UserLevelInfo> getUserLevelInfo = delegate(){return new UserLevelInfo(){USER_LEVEL=1,USER_LEVEL_CURRENT_XP=6,USER_LEVEL_MAX_XP=10};};

		public static Func<int> getUserCash = delegate() {return 0;};
		public static Action<int> setUserCash = delegate(int cash) {};
		
		public enum UI_Screens{
			SPLASH,
			MAIN,
			STORE,
			GAMEPLAY
		}
		
		/// <summary>
		/// Example, "aa bb cc" at width 5: " aa" fits, " aa bb" is 6 so it breaks, and "bb cc"
		/// fits, giving " aa\nbb cc"; Substring(1) then drops the leading space.
		/// </summary>
		public static string ResolveTextSize(string input, int lineLength) {
			
			string[] words = input.Split(" "[0]);
			string result = string.Empty;
			string line = string.Empty;
			
			foreach (string s in words) {
				
				string temp = line + " " + s;
				if (temp.Length > lineLength) {
					
					result += line + "\n";
					line = s;
					
				} else {
					
					line = temp;
					
				}
				
			}
			
			result += line;			
			
			return result.Substring(1, result.Length - 1);
		}

		
		public struct UserLevelInfo{
			
			public int USER_LEVEL,USER_LEVEL_CURRENT_XP,USER_LEVEL_MIN_XP,USER_LEVEL_MAX_XP;
			
		}
		
	}
}
