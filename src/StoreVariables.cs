/*
 * Keeps one static store-page address for other code to read.
 */
using UnityEngine;

public class StoreVariables {
	public static string gameURL = "https://play.google.com/store/apps/details?id=com.example.carrun";

}
