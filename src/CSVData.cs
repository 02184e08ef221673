/*
 * Holds every table read from the game's CSV files in public arrays and exposes the component
 * through a static instance set in Awake. Awake fills the arrays by calling each data class's
 * LoadData, so other code can read them only after this component has awoken. Two private helpers
 * translate English strings into Chinese text using dictionaries that are built on first use and
 * kept in static fields. The first call to questTypeDataText also rewrites the text fields of
 * several loaded tables in place, once, guarded by a static flag. Strings missing from a
 * dictionary come back unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CVS数据 对应CVS文件的数据模型
/// </summary>
public class CSVData : MonoBehaviour {
	/// <summary>
	/// Points at whichever CSVData ran Awake last; a second instance replaces the first.
	/// </summary>
	public static CSVData instance;
	
	
	public LevelData[] levelData;																//对应关卡数据
	public LevelMissionData[] levelMissionData;													// 关卡任务信息
	public ChapterData[] chapterData;															// 章节信息
	public AchievementData[] achievementData;													// 成就信息（奖励）
	public AchievementTypeData[] achievementTypeData;											// 成就信息（title，icon)
	public QuestTypeData[] questTypeData;														// 任务类型
	public QuestDailyData[] questDailyData;
	public QuestWeeklyData[] questWeeklyData;

	public CarItemData[] carItemData;// 车装备属性数据
	public DecorData[] decorData;// 车饰品属性数据
	public TyreData[] tyreData;// 车轮胎属性数据
	public RocketData[] rocketData;// 火箭装备属性数据
	public WeaponData[] weaponData;
	public InstrumentData[] instrumentData;
	public LuckyWheelData[] luckyWheelData;
	public TeamMemberData[] teamMemberData;
	public FireData[] fireData;
	public PlayerLevelData[] playerLevelData;
	
	
	/// <summary>
	/// Levels 25 and above reuse the entry at index 24, so lv 30 returns playerLevelData[24]. The
	/// table needs at least 25 rows, and a negative lv throws IndexOutOfRangeException.
	/// </summary>
	public PlayerLevelData GetPlayerLevelData(int lv){
		if(lv < 25)
		    return playerLevelData[lv];
		return playerLevelData[24];
	}

	#region unity callbacks

	/// <summary>
	/// Sets instance before loading, but the arrays are still null until each LoadData line below
	/// has run. LevelData.LoadData returns null when its file yields no rows, so levelData can be
	/// null afterward.
	/// </summary>
	private void Awake() {
		instance = this;		
		levelData = LevelData.LoadData();
		levelMissionData = LevelMissionData.LoadData();
		chapterData = ChapterData.LoadData();
		achievementData = AchievementData.LoadData();
		achievementTypeData = AchievementTypeData.LoadData();
		questTypeData = QuestTypeData.LoadData();
		questDailyData = QuestDailyData.LoadData();
		questWeeklyData = QuestWeeklyData.LoadData();
		carItemData = CarItemData.LoadData();
		decorData = DecorData.LoadData();
		tyreData = TyreData.LoadData();
		rocketData = RocketData.LoadData();
		weaponData = WeaponData.LoadData();
		instrumentData = InstrumentData.LoadData();
		fireData = FireData.LoadData();
		playerLevelData = PlayerLevelData.LoadData();
		
	}
	
	/// <summary>
	/// Static, so the dictionaries and the flag are shared by every instance and outlive a scene
	/// reload.
	/// </summary>
	private static Dictionary<string, string> textDic;
	private static bool textTranslated;
	/// <summary>
	/// Returns the Chinese text for an exact English key, or the input itself. The first call also
	/// translates the loaded quest, mission, chapter, achievement-type and weapon text fields in
	/// place.
	/// </summary>
	private string questTypeDataText(string englishText)
	{
		if(!textTranslated){
			// The flag is set before the loops because they call this method again; setting it
			// later would recurse without end. After the first call, tables loaded by another
			// instance are never translated.
			textTranslated = true;
			// These loops need questTypeData, levelMissionData, chapterData, achievementTypeData
			// and weaponData to be non-null, so the first call must come after Awake has filled
			// them.
			foreach(var data in questTypeData){
				data.quest = questTypeDataText(data.quest);
			}
		
			foreach(var data in levelMissionData)
			{
				data.mission = levelMissionDataText(data.mission);
			}
		
			// Chapter titles and contents use the mission dictionary, not this one.
			for(int i=0; i<chapterData.Length; ++i){
				var data = chapterData[i];
				data.title = levelMissionDataText(data.title);
				chapterData[i].content = levelMissionDataText(data.content);
			}
		
			foreach(var data in achievementTypeData){
				data.title = questTypeDataText(data.title);
				data.type = questTypeDataText(data.type);
			}
		
			foreach(var data in weaponData){
				data.name = questTypeDataText(data.name);
			}
			foreach(var data in weaponData){
				data.describe = questTypeDataText(data.describe);
			}
		}
		
		// Built once, on the first lookup that reaches this point.
		if(textDic == null){
			textDic = new Dictionary<string, string>();
			
			textDic.Add("Rocket-Bomb", "火箭弹");
			textDic.Add("Steel Shield", "钢盾");
			textDic.Add("Shock Wave", "冲击波");
			textDic.Add("Monster Spike", "巨钉");
			textDic.Add("Frozen Wave", "冷冻波");
			textDic.Add("Tesla Mine", "矿");
			textDic.Add("Mechanical Hook", "机械钩");
			textDic.Add("Seeker Rocket", "克尔火箭");
			textDic.Add("Steel Gate", "钢闸门");
			textDic.Add("Time Stop", "时间停止");
			textDic.Add("Shoot rocket-bomb forward to cause range explosion.", "向前发射火箭炸弹，造成射程爆炸。");
			textDic.Add("Create a heavily armour that protect you from injured for 5 seconds.", "制作一副重型盔甲，保护你免受伤害5秒。");
			textDic.Add("Release a shock wave to blow opponents around you.", "释放冲击波打击你周围的敌人。");
			textDic.Add("Create many spikes around you that can rebound injury for 8 seconds.", "在你周围制造许多刺，可以反弹受伤8秒。");
			textDic.Add("Release an energy pulse to frozen everything around you for 5 seconds.", "释放能量脉冲，让你周围的一切冻结5秒。");
			textDic.Add("Throw these little guys around the ground to give your opponents a surprise!", "把这些小家伙扔在地上，给你的对手一个惊喜!");
			textDic.Add("Launch an amazing hook in front of you to catch the target and throw into somewhere.", "在你的前面发射一个神奇的钩子去抓住目标并扔到某个地方。");
			textDic.Add("Launch a rocket to attack the closest opponent around you.", "发射火箭攻击你周围最近的敌人。");
			textDic.Add("Create an amazing gate around your goal that keeps everything out of it for 5 seconds.", "围绕你的目标创建一个神奇的大门，让所有的东西都远离它5秒钟。");
			textDic.Add("Control the time and stop everything except you for 8 seconds.", "控制时间，在8秒内停止除你之外的所有事情。");
			
			// Keys keep their {0} placeholder, and so do the values, so lookups must pass the
			// unformatted template, not a string with the number already filled in.
			textDic.Add("Finish {0} matches", "完成{0}场比赛");
			textDic.Add("Win {0} matches", "赢了{0} 场比赛");
			textDic.Add("Crash {0} opponents", "打败{0}对手");
			textDic.Add("Achieve {0} goals", "实现{0}个目标");
			textDic.Add("Achieve {0} hat-trick", "完成{0}个帽子戏法");
			textDic.Add("Use boost {0} times", "升压{0}次");
			textDic.Add("First-touch {0} time", "触球{0}次");
			textDic.Add("Cause {0} damages", "造成{0}伤害");
			// Keys are case-sensitive, so "Play Luck Wheel {0} times" here and "Play lucky wheel
			// {0} times" below are separate entries.
			textDic.Add("Play Luck Wheel {0} times", "玩幸运轮{0}次");
			textDic.Add("Achieve MVP {0} times", "获得MVP{0}次");
			textDic.Add("Cost {0} screws", "获得{0}螺丝");	
			textDic.Add("Cost {0} gems", "花费{0}宝石");	
			
			textDic.Add("Millionaire", "百万富翁");
			textDic.Add("Gem Merchant", "宝石商人");
			textDic.Add("Vehicles Maker", "汽车制造商");
			textDic.Add("King of Tyre", "轮胎");
			textDic.Add("I'm so fast!", "我跑得真快!");
			textDic.Add("Collecting Mania", "收集");	
			textDic.Add("Warmonger", "好战者");	
			textDic.Add("New Governor", "调速器");	
			textDic.Add("The Championship", "冠军");
			textDic.Add("Survival Master", "生存大师");	
			textDic.Add("Elite Player", "精英球员");	
			textDic.Add("Talented Player", "希望之星");
			textDic.Add("Gold Digger", "淘金者");
			textDic.Add("Lucky Dog", "幸运儿");
			textDic.Add("Battle Master", "战斗大师");
			textDic.Add("Game Fans", "游戏迷");
			textDic.Add("Shooting Master", "射击大师");
			textDic.Add("Violence Master", "暴力大师");
			textDic.Add("Be Yourself", "做你自己");
			textDic.Add("Hard to Die", "模具");
			
			textDic.Add("Armed to Teeth", "武装到牙齿");
			
			
			
			textDic.Add("Get {0} screws", "得到{0}螺丝");
			textDic.Add("Get {0} gems", "得到{0}宝石");
			textDic.Add("Collect {0} cars", "收集{0}辆车");
			textDic.Add("Collect {0} tyre", "收集{0}轮胎");
			textDic.Add("Collect {0} rockets", "收集{0}火箭");
			textDic.Add("Collect {0} ornaments", "收集{0}装饰品");
			textDic.Add("Collect {0} weapons", "收集{0}武器");
			
			textDic.Add("Finish Chapter {0}", "完成{0}章");
			textDic.Add("Win {0} CHAMPIONSHIP CUP", "赢得{0}冠军奖杯");
			textDic.Add("Win {0} BATTLE ROYALE CUP", "赢得{0}战斗皇家杯");
			textDic.Add("Collect {0} stars", "收集星星{0}");
			textDic.Add("Up to level {0}", "达到{0}级");
			textDic.Add("Finish {0} daily task", "完成{0}日常任务");
			textDic.Add("Play lucky wheel {0} times", "玩幸运轮{0}次");
			textDic.Add("Battle Point reaches {0}", "战斗点达到{0}");
			
			textDic.Add("Finish {0} mathces", "完成{0}次");
			// Existing keys are replaced through the indexer because Dictionary.Add throws
			// ArgumentException on a key that is already present.
			textDic["Achieve {0} goals"] = "实现{0}目标";
			textDic["Crash {0} opponents"] = "打败{0}对手";
			textDic.Add("Achieve {0} MVP", "获得{0}MVP");
			textDic.Add("Died {0} times", "{0}次死亡");
			textDic["Use boost {0} times"] = "升压{0}次";
		}
		
		// Exact match only; any difference in spacing or punctuation makes the English text come
		// back untranslated.
		if(textDic.ContainsKey(englishText)){
			return textDic[englishText];
		}
		return englishText;
	}
	
	private static Dictionary<string, string> levelMissionDataDic;
	/// <summary>
	/// Same lookup pattern as questTypeDataText, with its own static dictionary and no translation
	/// pass over the tables.
	/// </summary>
	private string levelMissionDataText(string englishText)
	{
		if(levelMissionDataDic == null){
			levelMissionDataDic = new Dictionary<string, string>();
			// Short mission templates first; the long chapter texts below must match the stored
			// string character for character.
			levelMissionDataDic.Add("Win the match", "赢得比赛");
			levelMissionDataDic.Add("Achieve {0} goals", "实现{0}个目标");
			levelMissionDataDic.Add("Crash {0} enemies", "干掉{0}敌人");
			levelMissionDataDic.Add("Cause {0} damage", "造成{0}伤害");
			levelMissionDataDic.Add("Finish {0} FIRST TOUCH", "完成{0}次触球");
			levelMissionDataDic.Add("Finish {0} ASSISTS", "完成{0}次助攻");
			levelMissionDataDic.Add("Use {0} weapons", "使用{0}次武器");
			levelMissionDataDic.Add("No Death in match", "比赛中无死亡");
			
			levelMissionDataDic.Add("As the name suggests, Dead fish are made up of the bottom of the slaves. And for you, first of all, you have to prove your strength.", "顾名思义，死鱼是由奴隶的底部构成的。对你来说，首先，你必须证明你的力量。");
			levelMissionDataDic.Add("BEAT THE DOG", "杀鸡敬猴");
			levelMissionDataDic.Add("CALM TNT DOWN", "冷静下来");
			levelMissionDataDic.Add("KILL THE SPY", "杀死间谍");
			levelMissionDataDic.Add("UNITE ALL SLAVES", "所有奴隶");
			levelMissionDataDic.Add("RAISE UPRISING", "起义");
			levelMissionDataDic.Add("OCCUPY ARSENAL", "占领兵工厂");
			levelMissionDataDic.Add("ERADICATE HENCHMEN", "根除追随者");
			levelMissionDataDic.Add("END THE TYRANNY", "结束暴政");
			levelMissionDataDic.Add("THE LAST BATTLE", "最后的战斗");
			
			levelMissionDataDic.Add("Mad dogs are a small part of many slaves.They bully other poor people and do do anything for money.Beat them and let them know who's the boss here!", "疯狗是许多奴隶的一小部分。他们欺负其他穷人，为了钱什么都做。打败他们，让他们知道谁是这里的老板!");
			levelMissionDataDic.Add("The members of TNT are separated from the dark scientists. They did not want humans to become more and more corrupted, banished to slavery because they disobeyed orders. Prove your strength and lead them to the future.", "TNT的成员与黑暗科学家分离。他们不希望人类变得越来越堕落，因为他们不服从命令而被放逐为奴隶。证明你的实力，带领他们走向未来。");
			levelMissionDataDic.Add("The power bought off some of the slaves, whose task was to watch all the slaves and find the resistance. Beat them and find the organization behind them.", "权力收买了一些奴隶，他们的任务是监视所有的奴隶并找到抵抗力量。打败他们，找到他们背后的组织。");
			
			levelMissionDataDic.Add("Now the rebels quietly hidden in the slave. They almost lost all their army in last uprising. Defeat and unite them to prepare for the final war.", "现在叛乱者悄悄地藏在奴隶里面。他们在上次起义中几乎全军覆没。打败他们，团结他们为最后的战争做准备。");
			levelMissionDataDic.Add("Being in front of you is the lackey of the authority. They were cruel to the slaves here, and they kept the madman in their power. Beat them, and let those who hide behind know you.", "在你面前是权威的走狗。他们对这里的奴隶很残忍，他们控制着这个疯子。你要击打他们，使隐藏的人认识你。");
			levelMissionDataDic.Add("The world is coming to an end because of them. They provide weapons that are beyond human control. They continue to work under the auspices of the black god. Get rid of these guys and stop the environment getting worse.", "因为他们，世界末日即将来临。他们提供人类无法控制的武器。他们在黑人上帝的庇护下继续工作。摆脱这些家伙，阻止环境恶化。");
			
			levelMissionDataDic.Add("The spiritual world of these artists has been extremely distorted, they have created the art of killing and dying all day long.Kill the frenzied guy, sounded the clarion call of war.", "这些艺术家的精神世界被极度扭曲，他们整天都在创造杀戮和死亡的艺术。杀死那个疯狂的家伙，响起了战争的号角。");
			levelMissionDataDic.Add("The punisher is black god Herald, their arrival means endless killing. You have to get rid of these cruel puppets then you can face the last darkness.", "惩罚者是黑神使者，他们的到来意味着无尽的杀戮。你必须摆脱这些残酷的木偶，然后你才能面对最后的黑暗。");
			levelMissionDataDic.Add("Black God is a fictional organization. This area is actually ruled by several old man whose extremely cruel and merciless.After many efforts, you finally stood in front of them. Please end it all.", "黑人上帝是一个虚构的组织。这个地区实际上是由几个老人统治的，他们非常残忍无情。经过许多努力，你终于站到了他们面前。请结束这一切。");
			
			
			levelMissionDataDic.Add("AAAA", "AAAA");
		}
		
		// Unknown text, including an empty string, comes back as passed in.
		if(levelMissionDataDic.ContainsKey(englishText)){
			return levelMissionDataDic[englishText];
		}
		
		return englishText;
	}
	#endregion
}
