/*
 * Rewrites two UI labels every frame with the current and maximum kill counts from PlayerManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreDisplay : MonoBehaviour
{
    [SerializeField]
    private Text kills;
    [SerializeField]
    private Text maxKills;

    private void Update()
    {
        UpdateKills();
    }

    private void UpdateKills()
    {
        kills.text = "Kills: " + PlayerManager.I.GetKills().ToString();
        maxKills.text = "Max Kills: " + PlayerManager.I.GetMaxKills().ToString();
    }
}
