/*
 * Static state shared by the scripts across scene loads, with no instance. The main menu writes
 * gameState, LevelNo, playerNo and envSelection before loading a level, and the bullet scripts
 * read LevelNo and pistolSelected to size their damage and lower damage_player.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
public static class GlobalGameHandler
{
    public static bool TiltControl = false;

    /// <summary>
    /// Menu phases; the main menu moves between the first three as its panels open and close.
    /// </summary>
    public enum GameState
    {
        GameOnMainMenu,
        GameOnLevelSelection,
        GameOnExit,
        GameStart,
    };
	 public static bool carLoaded;
	public static bool isTruck;
	public static bool enemyLastBullet=false;
    public static int carNo;
    public static bool IsHeli;
    public static bool IScars;
    public static bool SecondLevel;


    public static GameObject lastGun;
    public static GameState gameState;
    public static int LevelNo;
    public static float LevelTime;
    public static bool LevelSuccessFlag;
    public static bool LevelOverFlag;
    public static bool LevelTimesUpFlag;
    public static bool LevelPauseFlag;
    public static bool isRobot = false;
    public static bool isPlayerFlying = false;
    public static bool isAttackedDoneOnce;
    public static bool isSpecialAttackNinja;
    public static int LevelTargetCount;
    public static int TotalEnemy;
    public static int bulletCount = 0;
    public static bool pistolSelected = true;
    public static int PizzaNo;
    public static int envSelection;
    public static int playerNo;
    public static int[] TotalBulletArray = { 8, 15, 20, 30, 8, 100, 100, 100, 100, 100 };
    public static int PlayerBullet = 0;
	/// <summary>
	/// Player health, starting at 100 and lowered by each enemy bullet hit.
	/// </summary>
	public static float damage_player=100;
}
