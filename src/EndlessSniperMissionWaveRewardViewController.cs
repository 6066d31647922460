/*
 * Fills one milestone reward row with the wave number after the localized wave word, the
 * resource's cash and gold, and the experience, each as plain text.
 */
using UnityEngine;
using System.Xml.Serialization;

public class EndlessSniperMissionWaveRewardViewController : MonoBehaviour {
    public UILabel waveLabel;
    public UILabel cashLabel;
    public UILabel goldLabel;
    public UILabel expLabel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void updateData(int wave,Resource resource,int exp)
    {
        waveLabel.text = GameSetting.GetInstance().wordManager.GetWord("uiEndlessSniper1")+" " + wave;
        cashLabel.text = resource.cash.ToString();
        goldLabel.text = resource.gold.ToString();
        expLabel.text = exp.ToString();
    }
}
