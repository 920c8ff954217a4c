/// <summary>
/// Level data for levels 1 to 36. The column of gameFact is floor(level / 4). Row 0 is the
/// shooting distance in metres (level % 4 == 1), row 1 the tankers to destroy (level % 4 == 0),
/// and row 2 the kills (level % 4 == 3). levelDesc[level - 1] is the mission text of each level.
/// </summary>
public class gameDesc {

	public static int[,] gameFact = {
		{ 100, 150, 200, 250, 300, 350, 400, 450, 500, 550 },
		{ 1, 1, 2, 3, 4, 5, 6, 7, 8, 9 },
		{ 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }
	};

	public static string[] levelDesc = {
		"Shoot the target from 100 m.",
		"Find the enemy officer and kill him.",
		"Kill 2 enemy soldiers.",
		"Destroy the fuel tanker.",
		"Shoot the target from 150 m.",
		"Find the sniper on the roofs and kill him.",
		"Kill 3 enemy soldiers.",
		"Destroy 2 fuel tankers.",
		"Shoot the target from 200 m.",
		"Find the spy in the market and kill him.",
		"Kill 4 enemy soldiers.",
		"Destroy 3 fuel tankers.",
		"Shoot the target from 250 m.",
		"Find the general and kill him.",
		"Kill 5 enemy soldiers.",
		"Destroy 4 fuel tankers.",
		"Shoot the target from 300 m.",
		"Find the arms dealer and kill him.",
		"Kill 6 enemy soldiers.",
		"Destroy 5 fuel tankers.",
		"Shoot the target from 350 m.",
		"Find the bomb maker and kill him.",
		"Kill 7 enemy soldiers.",
		"Destroy 6 fuel tankers.",
		"Shoot the target from 400 m.",
		"Find the pilot at the airfield and kill him.",
		"Kill 8 enemy soldiers.",
		"Destroy 7 fuel tankers.",
		"Shoot the target from 450 m.",
		"Find the commander at the harbour and kill him.",
		"Kill 9 enemy soldiers.",
		"Destroy 8 fuel tankers.",
		"Shoot the target from 500 m.",
		"Find the traitor and kill him.",
		"Kill 10 enemy soldiers.",
		"Destroy 9 fuel tankers."
	};
}
