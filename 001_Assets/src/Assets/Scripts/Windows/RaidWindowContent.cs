/*
 * Fills the raid choice list and starts the chosen raid. Each refresh picks a screen entry by the
 * player's total power. For each item it then rolls a weighted level, rates danger by target power
 * over player power, and calculates a reward. Choosing an item stores its values in the profile
 * and closes the window, and OnDestroy then shows the loading screen.
 */
using UnityEngine;

public class RaidWindowContent : ScrollWindowContent
{

    public Transform content;

    [HideInInspector]
    public BaseMap map;

    RaidDificulityItem[] dificulityItems;

    bool targetSelected = false;


    void Start()
    {
        // Items are taken in hierarchy order, and the index given to OnChoiceDifficultAndPlay
        // refers to this order.
        dificulityItems = content.GetComponentsInChildren<RaidDificulityItem>();
        RefreshDificulits();
        ShowTab(0);
    }

    void OnDestroy()
    {

        if (targetSelected)
        {
            ShowLoadingScreen();
        }
    }

    void RefreshDificulits()
    {
		// 1) Высчитать силу своего отряда
		float myArmyPower = Profile.instance.TotalPower;


        var raidScreenInfo = detectRaidScreen(myArmyPower);
        Debug.Log("RAID SCREEN CHOOSED: " + raidScreenInfo.power);



        for (int i = 0; i < dificulityItems.Length; i++)
		{
		    Debug.LogFormat("----- TAGET {0} -----", i);
            // Each item rolls on its own, so two items can get the same level.
            var raidLevel = detectRaidLevel(raidScreenInfo);


            var raidLevelInfo = Info.GetRaidData(raidLevel.id+1);
            // A target power of 1500 against 1000 gives 1.5. A player power of 0 gives float
            // infinity, which reaches the last danger threshold.
            float powerRate = (float)raidLevelInfo.tPower/ myArmyPower;

		    Debug.LogFormat("RAID LEVEL CHOOSED: {0}, tPower={1}, tPower/myPower={2}, chance={3}", raidLevel.id, raidLevelInfo.tPower, powerRate, raidLevel.chance);



            var raidDanger = detectDanger(powerRate);
            Debug.LogFormat("RAID DANGER CHOOSED: {0}", raidDanger);

            

		    var reward = RewardCalculator.calculateReward(raidLevelInfo.winReward, raidLevelInfo.loseReward);
		    dificulityItems[i].init(raidLevel.id, raidDanger.id, reward);
		}
	}

    RaidDangerInfo detectDanger(float powerRate)
    {
        // Scanning from the end returns the highest-index entry whose threshold the rate reaches,
        // or entry 0 when none is reached.
        for (int i = Info.raidDangers.Length - 1; i >= 0; i--)
        {
            if (powerRate >= Info.raidDangers[i].danger)
            {
                return Info.raidDangers[i];
            }
        }

        return Info.raidDangers[0];
    }


    RaidChanceInfo.RaidChanceLevel detectRaidLevel(RaidChanceInfo raidScreenInfo)
    {
        // Makes a weighted pick over the first five levels with positive chance. Chances 0, 2, 0,
        // 3, 5 sum to 10; a roll of 4 passes 2 and stops at 5, choosing levels[3]. If every chance
        // is zero, sum and roll are both 0 and levels[0] is returned.
        int count = 5;
        var defaultValue = raidScreenInfo.levels[0];

        float sum = 0;
        for (int i = 0; i < count; i++)
        {
            if (raidScreenInfo.levels[i].chance > 0)
            {
                sum += raidScreenInfo.levels[i].chance;
                defaultValue = raidScreenInfo.levels[i];
            }
        }


        var rnd = Random.Range(0.0f, sum);

        float curSum = 0;
        for (int i = 0; i < count; i++)
        {
            if (raidScreenInfo.levels[i].chance > 0)
            {
                curSum += raidScreenInfo.levels[i].chance;
                if (rnd <= curSum)
                {
                    return raidScreenInfo.levels[i];
                }
            }
        }

        return defaultValue;

    }

    RaidChanceInfo detectRaidScreen(float myArmyPower)
    {
        for (int i = Info.raidChances.Length-1; i >= 0; i--)
        {
            if (myArmyPower >= Info.raidChances[i].power)
            {
                return Info.raidChances[i];
            }
        }

        return Info.raidChances[0];
    }



    public void OnChoiceDifficultAndPlay(int index)
    {
        Transform parent = transform.parent;
        var window = parent.GetComponentInParent<ScrollWindow>();

        // проверка, если нет отряда
        if (Profile.instance.selectedUnits().Length == 0)
        {
            // Without selected units no raid starts; the assault window opens once the right roll
            // has finished closing.
            window.Close(false);
            window.rightRoll.OnCloseComplete += (WindowRoll roll) =>
            {
                App.instance.windowManager.PushScrollWindow(typeof(AssaultWindowContent).Name, StoreType.city);
            };
            return;
        }

        Profile.instance.currentRaidMap = dificulityItems[index].mapId;
        Profile.instance.currentRaidDificult = dificulityItems[index].difficulty;
        Profile.instance.currentLevelReward = dificulityItems[index].reward;


        SoundManager.instance.stopCurrentMusic();


		Profile.instance.GameType = BattlefieldType.Raid;
        Profile.instance.Episode = 11;
        Profile.instance.ResetRaidLevels();


        // Set before Close so that OnDestroy shows the loading screen.
        targetSelected = true;
        window.Close(false);
    }

    public void ShowLoadingScreen()
    {
        Profile.instance.StartRaidTimer();
        // After a choice GameType is Raid, so both the window name and the image name are
        // "MapRaid".
        string name = "Map" + Profile.instance.GameType.ToString();
        string image = name;

        App.instance.windowManager.ShowFadePopAndPushWindow(name, map.gameObject, image);
    }

    public void OnRefresh()
    {
        RefreshDificulits();
    }
}
