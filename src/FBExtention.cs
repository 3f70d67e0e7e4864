/// <summary>
/// Static SetFastSwitch entry point whose body takes no action.
/// </summary>
public static class FBExtention{
	public static void SetFastSwitch(bool isFastSwitch) {
	}
}
