/*
 * Static state shared across scenes: the selected motor, skill charges, scores, motor unlock flags
 * and the live GameplayController.
 */
using UnityEngine;

public class GameData {

	public static byte MOTO = 0;
	public static byte skillCount = 5;
	public static byte deadCount = 0;

	public static int score = 0;
	public static int bestScore = 0;
	public static int scoreToBuyItem = 0; 

	// xuất hiện khi mới vào game
	public static int[] buyXe = new int[]{ 1, 0, 0, 0, 0, 0 };


	public static GameplayController gameControl;

}
