using UnityEngine;

namespace AmplifyColor
{
	public enum Quality
	{
		/// No HDR, 1D LUT, fast baking
		Mobile = 0,

		/// HDR, 3D LUT, Eye-adaptation, Local Color Grading support, high quality
		Standard = 1
	}
}
