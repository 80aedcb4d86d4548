using UnityEngine;

public class TextStrings
{	
	/// <summary>
	/// Nothing here sets this, so it stays 0, and only the English branch below is ever used.
	/// </summary>
	private static int language;

	//0 - english
	/*0*/ 	//Killed By
	/*1*/ 	//On Level
	/*2*/ 	//SCORE:
	/*3*/ 	//Ah you've returned to the temple!\nInfinite Mode Unlocked!
	/*4*/ 	//Return to the temple and test your\nyour skill!
	/*5*/ 	//This desecrated temple's treasure can save\nyour loved one, but you gamble your heart!
	/*6*/ 	//ENTER	
	/*7*/ 	//Stairs Open
	/*8*/ 	//NEED MORE CACAO
	/*9*/ 	//Health
	/*10*/ 	//Attack
	/*13*/	//INVULNERABLE
	/*14*/	//STURDY
	/*15*/	//CONFUSED
	/*16*/	//INVISIBLE
	/*17*/	//ATTRACT
	/*18*/	//HEALTH
	/*19*/	//ARMOR
	/*20*/	//ALTAR
	/*21*/	//Altar Needs
	/*22*/	//Cacao
	/*23*/	//LEVEL:
	/*24*/	//Spikes
	/*25*/	//Stairs Blocked!
	/*26*/	//Axolotl
	/*27*/	//Mayate
	/*28*/	//Tocotl
	/*29*/	//Big
	/*30*/	//Miquiztetl
	/*31*/	//Bow
	/*32*/	//Yohualli
	/*33*/	//Shield
	/*34*/	//Quimichpatlan
	/*35*/ 	//Cihuateteo
	/*36*/	//Coatl
	/*37*/	//Xolo
	/*38*/	//Cehualli
	/*39*/	//Tecpatl
	/*40*/	//Macuahuitl
	/*41*/	//Tepoztopilli
	/*42*/	//Tematlatl
	/*43*/	//Obsidian
	/*44*/	//Ichcahuipilli
	/*45*/	//Chimalli
	/*46*/	//Potion
	/*47*/	//Iztac
	/*48*/	//Nextic
	/*49*/	//Xoxoctic
	/*50*/	//Key
	/*51*/	//The
	/*52*/	//Healing Orb
	/*53*/	//WEAPON

	/*62*/	//NO ARMOR
	/*63*/	//RETURN TO GAME
	/*64*/	//RESTART
	/*65*/	//QUIT
	/*66*/	//FLAMING
	/*67*/	//OPTIONS

	public static string GetTextByInt(int i) {
		// Any language other than 0 falls through to the "[TEXT ERROR: n]" result.
		if(language == 0) {
			if(i == 0) {
				// The trailing space lets a name follow directly, as in "Killed By " + name.
				return "Killed By ";
			} else if (i == 1) {
				// The leading and trailing spaces let this sit between a name and a level number.
				return " On Level ";
			} else if (i == 2) {
				return "SCORE: ";
			} else if (i == 3) {
				return "Ah you've returned to the temple!\nInfinite Mode Unlocked!";
			} else if (i == 4) {
				return "Return to the temple and test your\nyour skill!";
			} else if (i == 5) {
				return "This desecrated temple's treasure can save\nyour loved one, but you gamble your heart!";
			} else if (i == 6) {
				return "ENTER";
			} else if (i == 7) {
				return "Stairs Open";
			} else if (i == 8) {
				return "NEED MORE CACAO";
			} else if (i == 9) {
				return "Health";
			} else if (i == 10) {
				return "Attack";
			} else if (i == 11) {
				// 11 and 12 have no entry in the list above.
				return "GOOD WORK! NOW VENTURE FURTHER!";
			} else if (i == 12) {
				return "YOU HAVE SAVED YOUR LOVED ONE!";
			} else if (i == 13) {
				return "INVULNERABLE";
			} else if (i == 14) {
				return "STURDY";
			} else if (i == 15) {
				return "CONFUSED";
			} else if (i == 16) {
				return "INVISIBLE";
			} else if (i == 17) {
				return "ATTRACT";
			} else if (i == 18) {
				// 18, 19, 20, 53 and 62 return two lines joined by \n. The list above shows only
				// their first word.
				return "HEALTH\nBLESSED";
			} else if (i == 19) {
				return "ARMOR\nBLESSED";
			} else if (i == 20) {
				return "ALTAR\nFAILED";
			} else if (i == 21) {
				// The trailing space lets a count follow, as in "Altar Needs " + n.
				return "Altar Needs ";
			} else if (i == 22) {
				return "Cacao";
			} else if (i == 23) {
				return "LEVEL:";
			} else if (i == 24) {
				return "Spikes";
			} else if (i == 25) {
				return "Stairs Blocked!";
			} else if (i == 26) {
				return "Axolotl";
			} else if (i == 27) {
				return "Mayate";
			} else if (i == 28) {
				return "Tocotl";
			} else if (i == 29) {
				return "Big";
			} else if (i == 30) {
				return "Miquiztetl";
			} else if (i == 31) {
				return "Bow";
			} else if (i == 32) {
				return "Yohualli";
			} else if (i == 33) {
				return "Shield";
			} else if (i == 34) {
				return "Quimichpatlan";
			} else if (i == 35) {
				return "Cihuateteo";
			} else if (i == 36) {
				return "Coatl";
			} else if (i == 37) {
				return "Xolo";
			} else if (i == 38) {
				return "Cehualli";
			} else if (i == 39) {
				return "Tecpatl";
			} else if (i == 40) {
				return "Macuahuitl";
			} else if (i == 41) {
				return "Tepoztopilli";
			} else if (i == 42) {
				return "Tematlatl";
			} else if (i == 43) {
				return "Obsidian";
			} else if (i == 44) {
				return "Ichcahuipilli";
			} else if (i == 45) {
				return "Chimalli";
			} else if (i == 46) {
				return "Potion";
			} else if (i == 47) {
				return "Iztac";
			} else if (i == 48) {
				return "Nextic";
			} else if (i == 49) {
				return "Xoxoctic";
			} else if (i == 50) {
				return "Key";
			} else if (i == 51) {
				return "The";
			} else if (i == 52) {
				return "Healing Orb";
			} else if (i == 53) {
				return "WEAPON\nBLESSED";
			} else if (i == 54) {
				// Indices 54 to 61 have no text. They return "ERROR: " followed by the index, for
				// example "ERROR: 57".
				return "ERROR: " + i;
			} else if (i == 55) {
				return "ERROR: " + i;
			} else if (i == 56) {
				return "ERROR: " + i;
			} else if (i == 57) {
				return "ERROR: " + i;
			} else if (i == 58) {
				return "ERROR: " + i;
			} else if (i == 59) {
				return "ERROR: " + i;
			} else if (i == 60) {
				return "ERROR: " + i;
			} else if (i == 61) {
				return "ERROR: " + i;
			} else if (i == 62) {
				return "NO ARMOR\nTO BLESS";
			} else if (i == 63) {
				return "RETURN TO GAME";
			} else if (i == 64) {
				return "RESTART";
			} else if (i == 65) {
				return "QUIT";
			} else if (i == 66) {
				return "FLAMING";
			} else if (i == 67) {
				return "OPTIONS";
			}
		}
		// Negative indices, indices above 67 and any other language end here. For example, 70
		// gives "[TEXT ERROR: 70]".
		return "[TEXT ERROR: " + i + "]";
	}
}
