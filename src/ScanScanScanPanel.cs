/*
 * Scan game panel. Start wires the exit, tip and close-tip buttons and shrinks AwardPanel to zero
 * scale; ScanMainLogic sets ScanManager and later restores that scale. The tip buttons swap the
 * tip and scan views and pause or resume tracking.
 */
using UnityEngine;
using UnityEngine.UI;
using ParadoxNotion.Serialization;

public class ScanScanScanPanel : MonoBehaviour
{
    public Button ExitBtn;
    public Button TipBtn;
    public Button CloseTipBtn;

    public GameObject TipPanel;
    public GameObject ScanPanel;
    public GameObject AwardPanel;

    /// <summary>
    /// Can only be set from outside, and it must be set before any button is clicked.
    /// </summary>
    public ScanMainLogic ScanManager
    {
        private get;
        set;
    }

    private void Start()
    {
        ExitBtn.onClick.AddListener(OnExitBtn);
        TipBtn.onClick.AddListener(OnTipBtn);
        CloseTipBtn.onClick.AddListener(OnCloseTipBtn);
        AwardPanel.transform.localScale = Vector3.zero;
    }

    private void OnExitBtn()
    {
        ScanManager.ExitGame();
    }

    private void OnTipBtn()
    {
        TipPanel.SetActive(true);
        ScanPanel.SetActive(false);
        ScanManager.StopScan();
    }

    private void OnCloseTipBtn()
    {
        TipPanel.SetActive(false);
        ScanPanel.SetActive(true);
        ScanManager.StartScan();
    }

    public void DisAbleView()
    {
        TipPanel.SetActive(false);
        ScanPanel.SetActive(false);
    }
}
