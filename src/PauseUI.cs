/*
 * Shows the pause and game-over panels and freezes play with Time.timeScale 0; GameOver is tied to
 * PlayerManager's playerDeath in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseUI : MonoBehaviour
{
	private const string MAIN_MENU = "MainMenu";
	private const string BARREN_LAND = "BarrenLand";
	
	[SerializeField] private GameObject pausePanel;
    [SerializeField] private GameObject gameOverPanel;

	private void Awake()
	{
		pausePanel.SetActive(false);
		gameOverPanel.SetActive(false);
        Singleton<PlayerManager>.I.playerDeath += GameOver;
	}

    private void OnDestroy()
	{
		if(Singleton<PlayerManager>.HasInstance)
        	Singleton<PlayerManager>.I.playerDeath -= GameOver;
	}

	public void Pause()
	{
		pausePanel.SetActive(true);
		Time.timeScale = 0.0f;
	}

	public void Resume()
	{
		pausePanel.SetActive(false);
		Time.timeScale = 1.0f;
	}

	public void ToHome()
	{
		// timeScale is global and survives scene loads, so it is set back to 1 first or the loaded
		// scene would start frozen.
		Time.timeScale = 1.0f;
		SceneManager.LoadScene(MAIN_MENU);
	}

    public void GameOver()
    {
        gameOverPanel.SetActive(true);
		Time.timeScale = 0.0f;
	}

    public void Restart()
    {
		Time.timeScale = 1.0f;
		SceneManager.LoadScene(BARREN_LAND);
	}
}
