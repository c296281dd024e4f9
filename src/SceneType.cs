/// <summary>
/// Cities are 0 to 4 and backgrounds 100 to 104, so each group can grow without clashing.
/// </summary>
public enum SceneType
{
	//城市1
	City,
	//城市2
	City2,
	//城市3
	City3,
	//城市4
	City4,
	//城市5
	City5,

	//城市背景1
	CityBG1 = 100,
	//城市背景2
	CityBG2,
	//城市背景3
	CityBG3,
	//城市背景4
	CityBG4,
	//城市背景5
	CityBG5,

	Null = 1000,
	Normal = 10000,
}
