using UnityEngine;

/// <summary>
/// 关卡数据信息
/// </summary>
[System.Serializable]
public class LevelData
{
	public int type = 1;		// 关卡类型 [普通 1、BOSS 2、联赛 3]
	public int ai 				= 1; // AI 难度等级
	public int mission2		    = 0; // 关卡任务第二阶段 string 
	public int v2 			    = 0; // value
	public int mission3			= 0; // 关卡任务第二阶段 string 
	public int v3 			    = 0; // value
	
	public int pitch			= 0; //  任务赛场 [ 1、3v3   2、5v5 ]
	public int npc1			    = 0; //  npc1 坐标 （ x + z 组合坐标）
	public int npc2			    = 0; //  npc2 坐标（ x + z 组合坐标）
	public int npc3			    = 0; //  npc3 坐标（ x + z 组合坐标）
	public int levelspeed 		= 0; // 关卡 速度 
	public int levelhp			= 0; // 关卡 HP
	
	#region static methods
	
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>关卡数据信息，LevelData</returns>
    public static LevelData[] LoadData()
	{
		LevelData[] datas = (LevelData[])CSVReader.GetObects(typeof(LevelData), "Assets/csv/level.csv");
		if(CheckData(datas)){
			Debug.Log("Read LevelData Over!  Count : "+datas.Length);
			return datas;
		}else{
			Debug.LogError("Read LevelData  Error!");
			return null;
		}
    }
	
	public static bool CheckData(LevelData[] datas)
	{
		if (datas.Length < 1){
			Debug.LogError("LevelData 数量0！");
			return false;	
		}
		return true;
	}
	
	#endregion
}

/// <summary>
/// 关卡任务信息
/// </summary>
[System.Serializable]
public class LevelMissionData
{
    public string mission;														// 关卡任务第一阶段 string 

    #region static methods

	/// <summary>
	/// 全部数据
	/// </summary>
    public static LevelMissionData[] LoadData()
	{
        return (LevelMissionData[])CSVReader.GetObects(typeof(LevelMissionData), "Assets/csv/level-class.csv");
    }
	#endregion
}
/// <summary>
/// 章节信息
/// </summary>
[System.Serializable]
public class ChapterData
{
	public string title;				// 数据的title
	public string content;			// 数据的content
	public int gold;					// gold
	public int coin;					// coin
	
	public float color_r;			
	public float color_g;
	public float color_b;

	#region static methods
	
	public static ChapterData[] LoadData()
	{
        return (ChapterData[])CSVReader.GetObects(typeof(ChapterData), "Assets/csv/chapter.csv");
    }
	
	#endregion
}
/// <summary>
/// 成就信息（奖励）
/// </summary>
[System.Serializable]
public class AchievementData
{
	public int v1;			// 等级一
	public int v2;			// 等级二
	public int v3;			// 等级三
	
	public int r1;			// 奖励一
	public int r2;			// 奖励二
	public int r3;			// 奖励三
	
	public int unit;		// type 对应的单位

	
	#region static methods
	
	public static AchievementData[] LoadData()
	{
		return (AchievementData[])CSVReader.GetObects(typeof(AchievementData), "Assets/csv/achievement.csv");
	}
	
	#endregion
}
/// <summary>
/// 成就信息（title，icon)
/// </summary>
[System.Serializable]
public class AchievementTypeData
{
	public int category;	// 搜索type
	public string title;	// 数据的title
	public string type;		// 类型 string 如果是1，2，3，4需要进行转换

	#region static methods
	
	public static AchievementTypeData[] LoadData()
	{
		return (AchievementTypeData[])CSVReader.GetObects(typeof(AchievementTypeData), "Assets/csv/achievement-class.csv");
	}
	
	#endregion
}
/// <summary>
/// 任务类型
/// </summary>
[System.Serializable]
public class QuestTypeData
{
	public string quest;
	
	public static QuestTypeData[] LoadData()
	{
		LogQuests();
		
		return (QuestTypeData[])CSVReader.GetObects(typeof(QuestTypeData), "Assets/csv/quest-class.csv");
	}
	
	public static void LogQuests(){
		
		foreach(var d in (QuestTypeData[])CSVReader.GetObects(typeof(QuestTypeData), "Assets/csv/quest-class.csv")){
			Debug.Log("!! LogQuests ===="+d.quest);	
		}
	}		
}
/// <summary>
/// 任务每日信息
/// </summary>
[System.Serializable]
public class QuestDailyData{
	public int type;
	public int value;
	public int reward;
	
	
	public static QuestDailyData[] LoadData()
	{
		return (QuestDailyData[])CSVReader.GetObects(typeof(QuestDailyData), "Assets/csv/quest-daily.csv");
	}
}
/// <summary>
/// 任务每周信息
/// </summary>
[System.Serializable]
public class QuestWeeklyData{
	public int type;
	public int value;
	public int reward;
	
	
	public static QuestWeeklyData[] LoadData()
	{
		return (QuestWeeklyData[])CSVReader.GetObects(typeof(QuestWeeklyData), "Assets/csv/quest-weekly.csv");
	}
}
/// <summary>
/// 车装备属性
/// </summary>
[System.Serializable]
public class CarItemData{
	
	public string name;						// 车零件名	string	
	public int hp;							// HP	Int
	public int speed;						// Speed	Int
	public int max_fuel;					// Max Fuel	Int
	public int s_fuel;						// Speed Fuel	Float
	public int bp;							// Battle point	Int
	public int cost;						// Cost	Int
	public int unit;						// 单位	Int
	public string special;					// Special	Int

	
	public static CarItemData[] LoadData()
	{
		
		return (CarItemData[])CSVReader.GetObects(typeof(CarItemData), "Assets/csv/equip_car.csv");
	}
}
/// <summary>
/// 车饰品属性
/// </summary>
[System.Serializable]
public class DecorData{
	
	public string 	name;					//	车饰品名	string
	public int hp;							//	HP	Int
	public int speed;						//	Speed	Int
	public int max_fuel;					//	Max Fuel	Int
	public int s_fuel;						//	Speed Fuel	Float
	public int bp;							//	Battle point	Int
	public int cost;						//	Cost	Int
	public int unit;						//	单位	Int
	public string special;					//	Special	Int

	
	public static DecorData[] LoadData()
	{
		return (DecorData[])CSVReader.GetObects(typeof(DecorData), "Assets/csv/equip_decor.csv");
	}
}
/// <summary>
/// 火箭装备属性
/// </summary>
[System.Serializable]
public class RocketData{
	
	public string name;						//火箭品名	string
	public int hp;							//HP	Int
	public int speed;						//Speed	Int
	public int max_fuel;					//Max Fuel	Int
	public int s_fuel;						//Speed Fuel	Float
	public int bp;							//Battle point	Int
	public int cost;						//Cost	Int
	public int unit;						//单位	Int
	public string special;					//Special	Int
	
	
	public static RocketData[] LoadData()
	{
		return (RocketData[])CSVReader.GetObects(typeof(RocketData), "Assets/csv/equip_rocket.csv");
	}
}
/// <summary>
/// 车轮胎属性
/// </summary>
[System.Serializable]
public class TyreData{
	
	public string name;						//轮胎品名	string
	public int hp;							//HP	Int
	public int speed;						//Speed	Int
	public int max_fuel;					//Max Fuel	Int
	public int s_fuel;						//Speed Fuel	Float
	public int bp;							//Battle point	Int
	public int cost;						//Cost	Int
	public int unit;						//单位	Int
	public string special;					//Special	Int
	
	
	public static TyreData[] LoadData()
	{
		return (TyreData[])CSVReader.GetObects(typeof(TyreData), "Assets/csv/equip_tyre.csv");
	}
}


[System.Serializable]
public class InstrumentData
{
	public string name;
	public string describe;
	public int cost;
	public int unit;
	
	public static InstrumentData[] LoadData()
	{
		return (InstrumentData[])CSVReader.GetObects(typeof(InstrumentData), "Assets/csv/instrument.csv");
	}
}
