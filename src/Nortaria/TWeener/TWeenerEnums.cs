/*
 * Three serializable option sets for tweening: easing curve, loop mode and target kind; an unset
 * field takes the first member, value 0.
 */
namespace Nortaria.TWeener
{
	[System.Serializable]
	public enum EasingType
	{  
		None,
		Linear,
		QuadIn,
		QuadOut,
		QuadInOut,
		CircInOut,
		CircIn,
		CircOut,
		BounceIn,
		BounceOut,
		ElasticIn,
		QubicIn,
		QubicOut,
		QubicInOut,
		SineIn,
		SineOut,
		SineInOut,
		QuintOut,
		ExpoOut
	}

	[System.Serializable]
	public enum LoopType
	{
		None,
		Loop,
		ReturnAndLoop,
		ReturnOnce,
	}

	[System.Serializable]
	public enum TargetSystemType 
	{
		Position, 
		EulerAngles,
		LocalEulerAngles,
		LocalPosition,
		LocalScale,
	}
}
