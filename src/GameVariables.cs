/*
 * Holds the game's shared tuning and text tables as static fields, read without creating an
 * instance: level start and end dialogue, car order, loading hints, world names, game-over
 * messages, achievement definitions and pickup upgrade prices. Several tables run in parallel, so
 * an index picked for one is meant to work in another, as with the two level dialogue arrays and
 * the two car-order arrays. Nothing here guards the values, so any code can change them at run
 * time and every reader sees the change.
 */
using UnityEngine;


public class GameVariables {

	/// <summary>
	/// Empty constructor; every member is static, so an instance adds nothing.
	/// </summary>
	public GameVariables() {
	}
	
	public static bool isReadyForAppStore = false;

    /// <summary>
    /// Three identical entries, so any index from 0 to 2 gives the same prompt; the \n inside each
    /// string splits it over two lines.
    /// </summary>
    public static string[] levelStartDialogue = { "Collect all INTEL and don't die,\nDRIFT and JUMP for extra cash.", "Collect all INTEL and don't die,\nDRIFT and JUMP for extra cash.", "Collect all INTEL and don't die,\nDRIFT and JUMP for extra cash." };
    /// <summary>
    /// Fifteen entries, matching levelTwoEndDialogue one for one, so a single level index from 0 to
    /// 14 picks both the opening and the closing line of the same level.
    /// </summary>
    public static string[] levelTwoStartDialogue = { "I have to reach plaza if I want information to get Valihini.", 
													 "More deals to crack before I reach Valihini.", 
													"I am coming for you John!!", 
													"Valihini is taking off..this is my only chance to get him", 
													"Valihini's men are furious over his arrest. I better run from here.", 
													"I have to get out of this area before these crooked cops get me.", 
													"They have blocked my only exit. I really have to drive my best here.", 
													"They are all over the place. I would need greater speed here.", 
													"I have to reach Lana she is back in the city.", 
													"I got the guy who was tipping about you in the whole mafia!", 
													"He ratted me out last time Lana, I need to change my place fast.", 
													"I have to get this guy He is one of the mafia's", 
													"He is another major politician , he cannot get away from me now.", 
													"He is the last guy left now..", 
													"Take down as many enemy cars as possible. Good Luck." };
	
       /// <summary>
       /// Same length and order as levelTwoStartDialogue; entry i here closes the level that entry
       /// i there opens.
       /// </summary>
       public static string[] levelTwoEndDialogue = { "This city is under a curfew I guess. Better get it done fast", 
													 "Done nice and smooth.", 
													"Phew! I managed to escape.", 
													"I got you Valihini and now I will take down all your men one by one.", 
													"Phew I made it.", 
													"Its not over yet!", 
													"I am still not out yet.", 
													"I hope I am safe now.", 
													"Lets go Lana, this city is going crazy after Valhinis arrest.", 
													"Now sleep with the crabs!", 
													"Great John you made it out of there.", 
													"Great now only two left", 
													"Job done Lana now the last guy of the lot.", 
													"Finally its all over. The city is safe from these criminals.", 
													"Chase Mission." };
    /// <summary>
    /// Static, so one colour and one wheel offset are shared by all code that reads them; they
    /// start as white and 0.
    /// </summary>
    public static Color gvCarColor = Color.white;
    public static float gvWheelOffset = 0f;
    public static int intelMoneyValue = 50000;

    /// <summary>
    /// Both are 10, matching the ten entries of each price table below, whose indices run 0 to 9.
    /// </summary>
    public static int maxHealthPickup = 10;
    public static int maxTimePickup = 10;

    /// <summary>
    /// Seventeen names in play order; carSequenceIndex holds, at the same position, the number in
    /// each name, e.g. position 0 is Car04 paired with 4, and Helicopter, which has no number, is
    /// paired with 17.
    /// </summary>
    public static string[] carSequence = {"Car04", "Car07", "Car02", "Car06", "Car01", "Car03", "Car05", "Car15", "Car08",
                                             "Car09", "Car13", "Car10", "Car11", "Helicopter", "Car12", "Car14", "Car16" };
	
	
	/// <summary>
	/// The numbers 1 to 17 each appear exactly once, so this is a one-based ordering of the
	/// seventeen vehicles in carSequence.
	/// </summary>
	public static int[] carSequenceIndex = {4, 7, 2, 6, 1, 3, 5, 15, 8, 9, 13, 10, 11, 17, 12, 14, 16};
	
	/// <summary>
	/// Four hints, so any index used to pick one must stay below 4.
	/// </summary>
	public static string[] loadingHints = {"Tip: Collect fuel to continue driving and earning stars.", "Tip: Avoid cops and crashes to save your rides’ health.", 
											"Tip: Drift, Jump and do awesome stunts to earn extra cash and upgrade your rides with colors and alloy wheels.", 
											"Tip: Keep upgrading your rides with speed and health to survive longer and have best scores for leaderboards."};

    public static string[] worldName = new string[] { "Shelter Island City", "Motor Desert Town", "Motorcar Haven City " };

    public static string[] gameOverTexts = { "YOU RAN OUT OF TIME.", "YOU GOT WASTED.", "TARGET CAR REACHED ITS DESTINATION." };
    /// <summary>
    /// Starts at -1, which is outside the three entries of gameOverTexts, so it must be set to 0, 1
    /// or 2 before it is used to index that array.
    /// </summary>
    public static int gameOverTextIndex = -1;

    /// <summary>
    /// Twenty-six definitions; the ACHIEVEMENT_ID codes run 01 to 26 in array order, so entry i
    /// carries code i+1, e.g. achievements[5] holds ACHIEVEMENT_ID_06. Each entry passes a title, a
    /// description, that code, a second dotted identifier and a number to AchievementInfo, whose
    /// use of them is defined there.
    /// </summary>
    public static AchievementInfo[] achievements = {
		new AchievementInfo("Well Played", " Score over 20 points ", "ACHIEVEMENT_ID_01", "com.velrinor.avoid.achievement.wellplayed", 50),
		new AchievementInfo("High Scorer", " Score over 40 points ", "ACHIEVEMENT_ID_02", "com.velrinor.avoid.achievement.highscorer", 50000),
		new AchievementInfo("Avoider", " Score over 80 points ", "ACHIEVEMENT_ID_03", "com.velrinor.avoid.achievement.avoider", 1500),
		new AchievementInfo("Super Avoider", "Score over 200 points ", "ACHIEVEMENT_ID_04", "com.velrinor.avoid.achievement.superavoider", 2500),
		new AchievementInfo("Awesome Avoider", "Score over 500 points ", "ACHIEVEMENT_ID_05", "com.velrinor.avoid.achievement.awesomeavoider", 10000),
		new AchievementInfo("Coin Collector", " Collect over 5 coins ", "ACHIEVEMENT_ID_06", "com.velrinor.avoid.achievement.coincollecter", 1000),
		new AchievementInfo("Coin Struck", " Collect over 10 coins ", "ACHIEVEMENT_ID_07", "com.velrinor.avoid.achievement.coinstruck", 1000),
		new AchievementInfo("Coin Lover", " Collect over 20 coins ", "ACHIEVEMENT_ID_08", "com.velrinor.avoid.achievement.coinlover", 1000),
		new AchievementInfo("Coin Rich", " Collect over 40 coins ", "ACHIEVEMENT_ID_09", "com.velrinor.avoid.achievement.coinrich", 500),
		new AchievementInfo("Coin Master", " Collect over 80 coins ", "ACHIEVEMENT_ID_10", "com.velrinor.avoid.achievement.coinmaster", 800),
		new AchievementInfo("New Skin", " Unlock your First Character ", "ACHIEVEMENT_ID_11", "com.velrinor.avoid.achievement.newskin", 1200),
		new AchievementInfo("Changing Face", " Unlock 3 characters ", "ACHIEVEMENT_ID_12", "com.velrinor.avoid.achievement.changingface", 1500),
		new AchievementInfo("No face Hero", " Unlock 5 characters ", "ACHIEVEMENT_ID_13", "com.velrinor.avoid.achievement.nofacehero", 2500),
		new AchievementInfo("Disguise Master", " Unlock 7 characters ", "ACHIEVEMENT_ID_14", "com.velrinor.avoid.achievement.disguisemaster", 2800),
		new AchievementInfo("This is fun", " Play total of 10 games ", "ACHIEVEMENT_ID_15", "com.velrinor.avoid.achievement.thisisfun", 3000),
		new AchievementInfo("Very Interesting", " Play total of 30 games ", "ACHIEVEMENT_ID_16", "com.velrinor.avoid.achievement.veryinteresting", 4000),
		new AchievementInfo("Loving It", " Play total of 50 games ", "ACHIEVEMENT_ID_17", "com.velrinor.avoid.achievement.lovingit", 5000),
		new AchievementInfo("Addicted", " Play total of 100 games ", "ACHIEVEMENT_ID_18", "com.velrinor.avoid.achievement.addicted", 10000),
		new AchievementInfo("Master Level", " Play total of 300 games ", "ACHIEVEMENT_ID_19", "com.velrinor.avoid.achievement.masterlevel", 800),
		new AchievementInfo("God Level", " Play total of 500 games ", "ACHIEVEMENT_ID_20", "com.velrinor.avoid.achievement.godlevel", 1200),
		new AchievementInfo("Handful Coins", " Collect total 100 coins ", "ACHIEVEMENT_ID_21", "com.velrinor.avoid.achievement.handful", 5000),
		new AchievementInfo("Plateful Coins", " Collect total 200 coins ", "ACHIEVEMENT_ID_22", "com.velrinor.avoid.achievement.plateful", 5000),
		new AchievementInfo("Basket of Coins", " Collect total 500 coins ", "ACHIEVEMENT_ID_23", "com.velrinor.avoid.achievement.basket", 5000),
		new AchievementInfo("Bucketful coins", " Collect total 1000 coins ", "ACHIEVEMENT_ID_24", "com.velrinor.avoid.achievement.bucket", 5000),
		new AchievementInfo("Truckloads coins", " Collect total 5000 coins ", "ACHIEVEMENT_ID_25", "com.velrinor.avoid.achievement.truckloads", 5000),
		new AchievementInfo("Free Loader", " Get Free gift 50 times ", "ACHIEVEMENT_ID_26", "com.velrinor.avoid.achievement.freeloader", 2000)
	};

    /// <summary>
    /// Ten prices per table with index 0 costing 0, and each value is higher than the one before,
    /// e.g. pickupTimePrice[3] is 6000 against pickupHealhPrice[3] at 5000.
    /// </summary>
    public static int[] pickupHealhPrice = { 0, 1500, 2500, 5000, 6000, 6500, 8000, 8800, 9000, 10000 };
    public static int[] pickupTimePrice = { 0, 1000, 3000, 6000, 8000, 9000, 10000, 15000, 16000, 20000 };

    public static int checkpointHackValue = 3;
	
}
