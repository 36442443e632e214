/*
 * Shows one raid option: a difficulty sprite, swords and holes revealed one at a time, and an icon
 * for each win resource. init stores the map, difficulty and reward that RaidWindowContent reads
 * back when this option is chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RaidDificulityItem : MonoBehaviour {
    public Transform GiftContent;
    public Image image;

    public GameObject allSwords;
    public GameObject[] swords;

    public GameObject allSwordHoles;
    public GameObject[] swordHoles;

    private int _mapId;
    private int _difficulty;
    private Reward _reward;



    public int mapId { get { return _mapId; } }
    public int difficulty { get { return _difficulty; } }
    public Reward reward { get { return _reward; } }


    void Start()
    {
        foreach (var sword in swords)
        {
            sword.SetActive(false);

        }

        foreach (var swordHole in swordHoles)
        {
            swordHole.SetActive(false);

        }
    }


    public void init(int mapId, int difficulty, Reward reward)
    {
        _mapId = mapId;
        _difficulty = difficulty;
        image.sprite = SpriteLoader.instance.getSprite(SpriteType.raidDifficulty, _difficulty);
        _reward = reward;


        foreach (var sword in swords)
        {
            sword.SetActive(false);

        }

        foreach (var swordHole in swordHoles)
        {
            swordHole.SetActive(false);
        }


         // Difficulty 12 gives 12 % 10 + 1 = 3 swords. The count runs from 1 to 10, so swords and
         // swordHoles need that many entries.
         swordsCount = _difficulty % 10 + 1;
         currentSword = 0;


        // Cancelling first keeps a repeated init from running two reveal chains over the reset
        // swords.
        CancelInvoke("showNextSword");
        Invoke("showNextSword", 0.3f);


        // The tilt is -12 degrees for each sword below five: three swords give -24, five give 0.
        var rot = new Vector3(0, 0, -12 * (5 - swordsCount));
        allSwords.transform.localEulerAngles = rot;
        allSwordHoles.transform.localEulerAngles = rot;


        fillReward();
    }

    int swordsCount;
    int currentSword;

    void showNextSword()
    {
        swords[currentSword].SetActive(true);
        swordHoles[currentSword].SetActive(true);

        currentSword++;
        if (currentSword < swordsCount)
        {
            // Later reveals follow 0.2 seconds apart; the first comes 0.3 seconds after init.
            Invoke("showNextSword", 0.2f);
        }
    }

    void fillReward()
    {
        List<RewardInfo.RewardResource> winResourceList = _reward.win;
        new FillListSupport(GiftContent, winResourceList.Count, delegate (int index, Transform item)
        {
            item.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)winResourceList[index].resource.kind);
        }).fill();
    }
}
