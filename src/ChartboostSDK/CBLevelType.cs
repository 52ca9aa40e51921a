/*
 * Level-tracking categories, numbered from one to five rather than zero.
 */
using UnityEngine;

namespace ChartboostSDK
{		
	public enum CBLevelType {
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5
	};
}
