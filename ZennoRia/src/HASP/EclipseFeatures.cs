namespace HASP
{
	/// <summary>
	/// Values are the feature numbers checked against the licence key, so they must not be
	/// renumbered. BTM_Zonal and ZennoRiaModuleZonal share 5 and test the same feature.
	/// </summary>
	public enum EclipseFeatures
	{
		ZennoRia2_Standard = 1,
		ZennoRia3_Standard = 2,
		ZennoRia4_Standard = 4,
		ZennoRiaModuleZonal = 5,
		ZennoRia5_Standard = 6,
		ZennoRia6_Standard = 11,
		ZennoRia7_Standard = 13,
		ZennoRia8_Standard = 14,
		ZennoRia9_Standard = 16,
		BTM_AScan = 7,
		BTM_ZonalCalBlock = 9,
		BTM_HighTemp = 8,
		BTM_SoundField = 10,
		BTM_Zonal = 5,
	}
}
