using UnityEngine;

/// <summary>
/// Lives on the "GM" object beside MazeGenerator: the flags left in this level, the pause and the
/// end of the level.
/// </summary>
public class GameController : MonoBehaviour {

	bool isEndLevel = false;

	public int GetFlagNumber () {
		return MazeInfo.flagNumber;
	}

	public void RemoveFlag () {
		MazeInfo.flagNumber--;
	}

	public bool IsPause () {
		return Time.timeScale == 0;
	}

	public bool IsEndLevel () {
		return isEndLevel;
	}

	public void SetLevelCompleted (bool isCompleted) {
		isEndLevel = isCompleted;
		if (isCompleted) {
			SaveLoad.last = MazeInfo.level + 1;
			if (SaveLoad.last > SaveLoad.best) {
				SaveLoad.best = SaveLoad.last;
			}
			SaveLoad.SaveProgress ();

			MazeInfo.level = SaveLoad.last;
			Application.LoadLevel ("Maze");
		}
	}
}
