/*
 * Runs one unit's skills for its SoldierInfoItem, and reads and changes shared game state through
 * Manager.instace: the skill table skillDes, the unit list soldierInfoItemList, the crystalPanel
 * resources, Gold, Gem and the boss. Callers drive it through its public methods. InitCall starts
 * the timed skills as coroutines that restart themselves, and it applies or removes the flat
 * Break, LimitBreak and Wish bonuses. AttackingCall rolls the per-attack skills, and UpLvCall,
 * UpAtkLvCall and UpAspdLvCall run skills tied to level gains; UpLvCall also reruns InitCall. Most
 * skills return unless the unit's lv has reached the skill's openLv and its skillIDList holds the
 * skill id. A Run flag keeps one waiting loop per timed skill, and Pending wraps the coroutines
 * that undo temporary buffs, so StopSkill can finish them at once before it clears the flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllSkill : MonoBehaviour
{
    // 士兵属性
    private SoldierInfoItem soldierInfoItem;

    // 技巧
    // 觉醒
    private bool DuellingSwordRun;
    /// <summary>
    /// Each of these Run flags is set once a timed skill has passed its checks and is waiting, and
    /// it is cleared when that cycle ends. A second start, such as InitCall running again from
    /// UpLvCall, sees the flag and returns, so only one loop per skill waits at a time.
    /// </summary>
    private bool PassExpRun;
    private bool ThornWhipRun;
    // 技巧 重置
    private bool BreakRun;
    /// <summary>
    /// BreakRun and LimitBreakRun instead mark that the flat SkillTempAtk bonus of Break or
    /// LimitBreak is currently applied, so the bonus is added once and removed once; StopSkill
    /// leaves them set because those bonuses stay in place.
    /// </summary>
    private bool LimitBreakRun;
    // 常规
    private bool isLimAspd;

    // 法力
    // 觉醒
    private bool PracticeSpiritRun;
    // 常规
    private sbyte noGapAttackCount = 0;

    // 魔力
    // 觉醒
    private bool RageRun;
    private bool FlurryRun;
    private bool LaserGunRun;
    private bool EnergyFillingRun;
    private bool RealityImmoRun;
    // 常规
    private bool PulseDrillRun;

    // 精神力
    // 觉醒
    private bool DeathStaringRun;
    private bool GhostCombineRun;
    private bool GhostCloneRun;
    private bool SoulSlashRun;
    private bool DeathPowerRun;
    private bool SoulBulletRun;
    private bool SoulRebirthRun;
    private bool SoulCallingRun;
    private bool CurtainOfNightRun;
    private bool BigSacrificeRun;
    // 重置
    private bool PurficationRun;
    /// <summary>
    /// Apart from StopSkill, PurficationRun is cleared only by the _purfication revert and not when
    /// the halving happens, so the next 100 s wait begins after the 10 s hold ends.
    /// </summary>
    private bool TitanRun;
    /// <summary>
    /// Like BreakRun, WishRun marks that the speed Wish hands out is currently applied, and it
    /// survives StopSkill.
    /// </summary>
    private bool WishRun;
    /// <summary>
    /// Holds the speed Wish added to each unit, so the amount can be taken back when the skill is
    /// lost.
    /// </summary>
    private Dictionary<SoldierInfoItem, float> wishApsd = new Dictionary<SoldierInfoItem, float>();
    // 常规
    private bool SummonRun;
    private bool EvilScytheRun;
    private bool JudgeRun;
    private bool CordialRun;
    private bool LovesPraiseRun;
    /// <summary>
    /// Counts IceDown calls since its last hit; the fifth call fires and resets it to 0, the same
    /// way noGapAttackCount paces NoGapAttack.
    /// </summary>
    private sbyte icedownCount = 0;
    private bool WriteAngleRun;
    /// <summary>
    /// Set while the 10 s attack buff from PowerControl is on so that it cannot stack;
    /// PrimaryGemscontroller clears it when the buff is taken back.
    /// </summary>
    private bool primaryGemsController = false;
    private bool RescueRun;
    /// <summary>
    /// Set while the 10 s speed gift from SpiritMotivate is on; IntermediateGemscontroller clears
    /// it.
    /// </summary>
    private bool spiritMotivate = false;
    /// <summary>
    /// Set while the 10 s crit gift from RealityBefall is on; Seniogems clears it.
    /// </summary>
    private bool realityBefall = false;
    private bool DestroyDayRun;
    private bool AlmightyOmniscientRun;
    // Reverts of temporary buffs that are still waiting; StopSkill runs them at once.
    private List<IEnumerator> pendingReverts = new List<IEnumerator>();

    /// <summary>
    /// Caches the SoldierInfoItem on the same GameObject. Every skill reads the unit's level, skill
    /// list and stats through it, so the component must exist before any entry point runs.
    /// </summary>
    void Awake()
    {
        soldierInfoItem = GetComponent<SoldierInfoItem>();
    }

    // 暂停所有技巧
    public void StopSkill()
    {
        // Stops every coroutine on this behaviour, the timed loops and the Pending wrappers alike.
        // A stopped Pending never reaches its Remove, so its revert stays in pendingReverts to be
        // finished below.
        StopAllCoroutines();
        // Each revert still waiting runs to its end now, so no temporary buff outlives the stop. A
        // revert may start another (EvilScythe) or restart its skill; the second stop ends those.
        while (pendingReverts.Count > 0)
        {
            // Takes entries from the front. The loop tests Count on every pass because a revert
            // finished here can add another, as SoldierRelive does through
            // Pending(CancleEvilScythe).
            IEnumerator revert = pendingReverts[0];
            pendingReverts.RemoveAt(0);
            // Pending already advanced the revert to its WaitForSeconds, so the next MoveNext
            // resumes after the wait and runs the undo at once; MoveNext only returns wait objects
            // and never waits on them. For CancleTitan, one MoveNext subtracts the SkillTempAtk,
            // starts Titan, then returns false.
            while (revert.MoveNext())
            {
            }
        }
        // Kills the loops that the drained reverts restarted, such as Titan, Cordial or
        // EvilScythe, so none of them keeps running after the stop.
        StopAllCoroutines();
        // Cleared so that InitCall starts every timed skill again.
        DuellingSwordRun = PassExpRun = ThornWhipRun = PracticeSpiritRun = RageRun = FlurryRun = LaserGunRun = false;
        EnergyFillingRun = RealityImmoRun = PulseDrillRun = DeathStaringRun = GhostCombineRun = GhostCloneRun = false;
        SoulSlashRun = DeathPowerRun = SoulBulletRun = SoulRebirthRun = SoulCallingRun = CurtainOfNightRun = false;
        BigSacrificeRun = PurficationRun = TitanRun = SummonRun = EvilScytheRun = JudgeRun = CordialRun = false;
        LovesPraiseRun = WriteAngleRun = RescueRun = DestroyDayRun = AlmightyOmniscientRun = false;
    }

    // Runs the revert of a temporary buff, kept in pendingReverts while it waits.
    private IEnumerator Pending(IEnumerator revert)
    {
        // Registers the revert before its first step, so a StopSkill during the wait can find it.
        pendingReverts.Add(revert);
        // Passes each value the revert yields, its WaitForSeconds, on to Unity, so the wait is
        // honoured as if the revert ran as its own coroutine. The first MoveNext runs
        // synchronously inside StartCoroutine.
        while (revert.MoveNext())
            yield return revert.Current;
        // Reached only when the revert ran to its end here. A revert that StopSkill finishes is
        // removed there instead, so it never runs twice.
        pendingReverts.Remove(revert);
    }

    // 根据需要启动技巧，减少无谓性能消耗
    public void InitCall()
    {
        // 觉醒
        StartCoroutine(DuellingSword());
        StartCoroutine(PassExp());
        StartCoroutine(ThornWhip());
        StartCoroutine(PracticeSpirit());
        StartCoroutine(Rage());
        StartCoroutine(Flurry());
        StartCoroutine(LaserGun());
        StartCoroutine(RealityImmo());
        StartCoroutine(EnergyFilling());
        StartCoroutine(PulseDrill());
        StartCoroutine(DeathStaring());
        StartCoroutine(GhostCombine());
        StartCoroutine(GhostClone());
        StartCoroutine(DeathPower());
        StartCoroutine(SoulBullet());
        StartCoroutine(SoulRebirth());
        StartCoroutine(SoulCalling());
        StartCoroutine(CurtainOfNight());
        StartCoroutine(BigSacrifice());
        StartCoroutine(Purfication());
        StartCoroutine(Titan());
        StartCoroutine(Summon());
        StartCoroutine(EvilScythe());
        StartCoroutine(Judge());
        StartCoroutine(WriteAngle());
        StartCoroutine(Rescue());
        StartCoroutine(AlmightyOmniscient());
        StartCoroutine(Cordial());
        StartCoroutine(LovesPraise());
        StartCoroutine(SoulSlash());
        StartCoroutine(DestroyDay());
        // 重置
        Break();
        LimitBreak();
        Wish();
    }

    // 根据需要启动技巧，减少无谓性能消耗
    // 技巧攻击
    public void AttackingCall()
    {
        // 常规
        GrowUp();
        MarksmanPower();
        CriticalHits();
        EagleEye();
        RacialRally();
        BurstFire();
        BlockAttack();
        FirePawPrint();
        LimAspd();
        NoGapAttack();
        SpiritStrength();
        ColossalMight();
        Salvo();
        Evolution();
        Share();
        Unite();
        Combine();
        Absorb();
        EtherParticles();
        HeatMissile();
        SoulDevour();
        SoulSpeed();
        StopTime();
        Flash();
        Seer();
        BigBoom();
        Hope();
        SpaceWarps();
        DevilCry();
        IceDown();
        Revolution();
        MeteorShower();
        Enraged();
        PowerControl();
        SpiritMotivate();
        RealityBefall();
    }

    // 根据需要启动技巧，减少无谓性能消耗
    // 技巧Lv
    public void UpLvCall()
    {
        // Rerunning InitCall after a level gain starts the loops of skills whose openLv the unit
        // has just reached, and checks Break, LimitBreak and Wish again.
        InitCall();
        // 常规
        MisleadTime();
        DevoutFollower();
        SpeechAndWrite();
    }

    // 根据需要启动技巧，减少无谓性能消耗
    // 技巧攻击力Lv
    public void UpAtkLvCall()
    {
        // 常规
        UnlimitPower();
        PowerAbsorb();
        TimeShrink();
    }

    // 根据需要启动技巧，减少无谓性能消耗
    // 技巧攻速Lv
    public void UpAspdLvCall()
    {
        // 常规
        AspdUpanishad();
        Synchronous();
        Relevance();
    }

    // 常规技巧
    // 生长
    private void GrowUp()
    {
        // Skill ids index Manager.instace.skillDes, whose openLv sets the level gate. Like most
        // skills here, GrowUp leaves at once when the unit is below openLv or its skillIDList
        // lacks the id.
        int skillID = 1;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 5;
        // Random.Range with int arguments returns 0 to 99, so a roll below prob fires prob percent
        // of the time, 5 here.
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // The gain is permanent: Power_lv 3 with aspdLv 4 raises SkillAtk by 12, and nothing
            // here takes it back.
            int addAtk = Manager.instace.crystalPanel.Power_lv * soldierInfoItem.soldier.aspdLv;
            soldierInfoItem.SkillAtk += addAtk;
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, addAtk);
        }
    }
    
    // 觉醒技巧
    // 决斗之剑
    private IEnumerator DuellingSword()
    {
        int skillID = 2;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (DuellingSwordRun)
            yield break;
        // The flag is set only after both checks pass, so a locked or unowned skill never blocks a
        // later start.
        DuellingSwordRun = true;

        // 触发时间
        int time = 80;
        // WaitForSeconds follows Time.timeScale, so this is 80 s of scaled game time.
        yield return new WaitForSeconds(time);
        // Scales with level: lv 10 and Power_lv 5 add 50 to SkillAtk every 80 s.
        int addAtk = soldierInfoItem.soldier.lv * Manager.instace.crystalPanel.Power_lv;
        soldierInfoItem.SkillAtk += addAtk;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, addAtk);
        // Cleared before the restart so that the new coroutine passes the Run check.
        DuellingSwordRun = false;

        // The new cycle repeats the gate checks, so a unit that loses the skill lets the loop end
        // after the cycle in progress. The same restart pattern drives the other timed skills.
        StartCoroutine(DuellingSword());
    }

    // 道统经验
    private IEnumerator PassExp()
    {
        int skillID = 3;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (PassExpRun)
            yield break;
        PassExpRun = true;

        // 触发时间
        int time = 120;
        yield return new WaitForSeconds(time);
        // The cast truncates the float product: PanelAtk 1000 gives 5, and any PanelAtk under 200
        // gives 0.
        long addAtk = (long)(soldierInfoItem.PanelAtk * 0.005f);
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            // Every Man unit gains the amount, this unit too when it is a Man, but the amount
            // comes from this unit's PanelAtk alone.
            if (Manager.instace.soldierInfoItemList[i].soldier.race == Race.Man)
            {
                Manager.instace.soldierInfoItemList[i].SkillAtk += addAtk;
            }
        }
        // Shown without a number because the gain went to several units.
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        PassExpRun = false;

        StartCoroutine(PassExp());
    }

    // 常规技巧
    // 神射者的威力
    private void MarksmanPower()
    {
        int skillID = 4;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 10;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // lv and Power are integers, so lv * Power / 100 truncates before
            // Resistance_DamageRate for the unit's race scales it. For example, lv 3 with Power 50
            // gives 150 / 100 = 1.
            long damage = (long)(soldierInfoItem.soldier.lv * Manager.instace.crystalPanel.Power / 100 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 技巧暴击
    private void CriticalHits()
    {
        int skillID = 5;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 5;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // Power * Power_lv / 20 is integer division: Power 100 and Power_lv 3 give 300 / 20 =
            // 15 before the resistance rate, and no Power is spent.
            long damage = (long)(Manager.instace.crystalPanel.Power * Manager.instace.crystalPanel.Power_lv / 20 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 重置技巧
    // 破而后立
    private void Break()
    {
        int skillID = 6;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
        {
            return;
        }
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
        {
            // Losing the skill takes the 50000 back once and clears the flag, so regaining the
            // skill later can add it again.
            if (BreakRun)
            {
                soldierInfoItem.SkillTempAtk -= 50000;
                BreakRun = false;
            }
            return;
        }
        // 只运行一次
        if (BreakRun)
            return;
        BreakRun = true;
        // A flat 50000 on SkillTempAtk that stays until the skill leaves skillIDList and InitCall
        // runs again.
        soldierInfoItem.SkillTempAtk += 50000;
    }

    // 极限突破
    private void LimitBreak()
    {
        int skillID = 7;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
        {
            return;
        }
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
        {
            if (LimitBreakRun)
            {
                // Follows the same add-once, remove-once pattern as Break, with 2000000.
                soldierInfoItem.SkillTempAtk -= 2000000;
                LimitBreakRun = false;
            }
            return;
        }
        // 只运行一次
        if (LimitBreakRun)
            return;
        LimitBreakRun = true;
        soldierInfoItem.SkillTempAtk += 2000000;
    }

    // 常规技巧
    // 鹰眼
    private void EagleEye()
    {
        int skillID = 8;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 30;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // A 30% chance of a separate boss hit worth twice TotalAtk, scaled by the resistance
            // rate.
            long damage = (long)(soldierInfoItem.TotalAtk * 2 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 常规技巧
    // 爆裂射击
    private void BurstFire()
    {
        int skillID = 9;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 15;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // Triples PanelAtk rather than TotalAtk, on a 15% chance.
            long damage = (long)(soldierInfoItem.PanelAtk * 3 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 常规技巧
    // 种族召集
    private void RacialRally()
    {
        int skillID = 10;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 5;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
            {
                // Same race includes this unit, so it also makes an extra Attacking call with its
                // own TotalAtk.
                if (Manager.instace.soldierInfoItemList[i].soldier.race == soldierInfoItem.soldier.race)
                {
                    Manager.instace.soldierInfoItemList[i].Attacking(Manager.instace.soldierInfoItemList[i].TotalAtk);
                }
            }
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    // 常规技巧
    // 无限力量
    private void UnlimitPower()
    {
        int skillID = 11;
        // Not gated on this unit. For every unit in the list that owns id 11 and has reached
        // openLv, every Man gains 80% of this unit's NextLvAtkGain, so two qualifying owners add
        // it twice.
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            // 技巧开放等级
            if (Manager.instace.skillDes[skillID].openLv <= Manager.instace.soldierInfoItemList[i].soldier.lv)
            {
                // 符合条件
                if (Manager.instace.soldierInfoItemList[i].skillIDList.Contains(skillID))
                {
                    // The cast truncates: NextLvAtkGain 1000 gives 800 for each qualifying owner.
                    long addAtk = (long)(soldierInfoItem.NextLvAtkGain * 0.8f);
                    for (int j = 0; j < Manager.instace.soldierInfoItemList.Count; j++)
                    {
                        if (Manager.instace.soldierInfoItemList[j].soldier.race == Race.Man)
                        {
                            Manager.instace.soldierInfoItemList[j].SkillAtk += addAtk;
                        }
                    }
                    soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, addAtk);
                }
            }
        }
    }

    // 常规技巧
    // 被荆棘缠绕的爱情鞭
    private IEnumerator ThornWhip()
    {
        int skillID = 12;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (ThornWhipRun)
            yield break;
        ThornWhipRun = true;

        // 触发时间
        int time = 2;
        yield return new WaitForSeconds(time);
        // Every 2 s the unit gains aspdLv squared, so aspdLv 7 adds 49 to SkillAtk.
        int addAtk = soldierInfoItem.soldier.aspdLv * soldierInfoItem.soldier.aspdLv;
        soldierInfoItem.SkillAtk += addAtk;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, addAtk);
        ThornWhipRun = false;

        StartCoroutine(ThornWhip());
    }

    // 常规技巧
    // 阻挡攻击
    private void BlockAttack()
    {
        int skillID = 13;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 20;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
            {
                // Every other Ogre makes an extra Attacking call with its own TotalAtk; this unit
                // is skipped even when it is an Ogre.
                if (Manager.instace.soldierInfoItemList[i].soldier.race == Race.Ogre && Manager.instace.soldierInfoItemList[i] != soldierInfoItem)
                {
                    Manager.instace.soldierInfoItemList[i].Attacking(Manager.instace.soldierInfoItemList[i].TotalAtk);
                }
            }
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    // 常规技巧
    // 火图腾
    private void FirePawPrint()
    {
        int skillID = 14;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // Fires on every call with no chance roll. aspdLv / Aspd is a floating division: aspdLv
        // 10, Aspd 0.5 and SpiritProduceRate 4 give 10 / 0.5 * 4 = 80 before the resistance rate,
        // and a lower Aspd raises the result.
        long damage = (long)(soldierInfoItem.soldier.aspdLv / soldierInfoItem.Aspd * Manager.instace.crystalPanel.SpiritProduceRate * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
    }

    // 常规技巧
    // 限制速度
    private void LimAspd()
    {
        int skillID = 15;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 只运行一次
        if (isLimAspd)
            return;
        // 触发概率
        int prob = 10;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // 没有攻速需要加成
            if (soldierInfoItem.TotalAspd == 0.2f)
                return;
            isLimAspd = true;
            float time = 5;
            // Raises the temporary term so the unit's base aspd is offset down to the 0.2 floor
            // while the effect lasts. Limaspd takes back only this amount, so what other skills
            // add or take back during the 5 s stays theirs.
            float aspd = soldierInfoItem.soldier.aspd - 0.2f - soldierInfoItem.SkillTempAspd;
            soldierInfoItem.SkillTempAspd += aspd;
            // Wrapping in Pending lets StopSkill take the amount back at once instead of leaving
            // it applied.
            StartCoroutine(Pending(Limaspd(time, aspd)));
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    /// <summary>
    /// Waits the given seconds, removes exactly the amount that was added, then reopens LimAspd by
    /// clearing isLimAspd.
    /// </summary>
    IEnumerator Limaspd(float time, float aspd)
    {
        yield return new WaitForSeconds(time);
        soldierInfoItem.SkillTempAspd -= aspd;
        isLimAspd = false;
    }

    // 法力技巧
    // 练精化气
    private IEnumerator PracticeSpirit()
    {
        int skillID = 16;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (PracticeSpiritRun)
            yield break;
        PracticeSpiritRun = true;

        // 触发时间
        int time = 20;
        yield return new WaitForSeconds(time);
        // Random.Range(50, 301) with ints returns 50 to 300, so each 20 s cycle adds that amount
        // plus SpiritProduceRate to Spirit.
        int spirit = UnityEngine.Random.Range(50, 301) + Manager.instace.crystalPanel.SpiritProduceRate;
        Manager.instace.crystalPanel.Spirit += spirit;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, spirit);
        PracticeSpiritRun = false;

        StartCoroutine(PracticeSpirit());
    }

    // 常规技巧
    // 精神力発
    private void SpiritStrength()
    {
        int skillID = 17;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 8;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // Costs 10 to 20 Spirit; when Spirit is below the cost the hit is skipped and nothing
            // is spent.
            int spirit = UnityEngine.Random.Range(10, 21);
            if (Manager.instace.crystalPanel.Spirit < spirit)
                return;
            Manager.instace.crystalPanel.Spirit -= spirit;
            // By precedence the resistance rate multiplies only the Spirit term, and Spirit is
            // read after the cost is paid. For example, aspdLv 4, Aspd 0.5 and 100 Spirit left at
            // rate 1 give 16 / 0.5 + 100 = 132.
            long damage = (long)(soldierInfoItem.soldier.aspdLv * soldierInfoItem.soldier.aspdLv / soldierInfoItem.Aspd + Manager.instace.crystalPanel.Spirit * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 常规技巧
    // 攻速应有
    private void AspdUpanishad()
    {
        int skillID = 18;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // Adds 0.005 to SkillAspd on each attack speed level call with no bound applied here, and
        // shows the amount negated.
        float addAspd = 0.005f;
        soldierInfoItem.SkillAspd += addAspd;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, -addAspd);
    }

    // 常规技巧
    // 无间攻击
    private void NoGapAttack()
    {
        int skillID = 19;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // Counts calls; only the fifth call fires and resets the count, so the effect comes once
        // every five attacks.
        noGapAttackCount++;
        if (noGapAttackCount < 5)
            return;
        noGapAttackCount = 0;
        // SpiritProduceRate 6 gives 60 atk to each unit chosen below.
        long addAtk = Manager.instace.crystalPanel.SpiritProduceRate * 10;
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            // The branch depends on this unit's race. If it comes before Robot in the Race order,
            // only units of the same race gain; if it is Robot or later, every unit whose race is
            // Robot or later gains.
            if (soldierInfoItem.soldier.race < Race.Robot)
            {
                if (Manager.instace.soldierInfoItemList[i].soldier.race == soldierInfoItem.soldier.race)
                {
                    Manager.instace.soldierInfoItemList[i].SkillAtk += addAtk;
                }
            }
            else if (Manager.instace.soldierInfoItemList[i].soldier.race >= Race.Robot)
            {
                Manager.instace.soldierInfoItemList[i].SkillAtk += addAtk;
            }
        }
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
    }

    // 常规技巧
    // 同步率
    private void Synchronous()
    {
        int skillID = 20;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // Uses the base soldier.aspd, not the live Aspd, and truncates to int: aspdLv 5, aspd 1.0
        // and Spirit_lv 2 give 25 / 1.0 * 2 = 50.
        int addAtk = (int)(soldierInfoItem.soldier.aspdLv * soldierInfoItem.soldier.aspdLv / soldierInfoItem.soldier.aspd * Manager.instace.crystalPanel.Spirit_lv);
        soldierInfoItem.SkillAtk += addAtk;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, addAtk);
    }

    // 魔力技巧
    // 愤怒（不可原谅）
    private IEnumerator Rage()
    {
        int skillID = 21;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (RageRun)
            yield break;
        RageRun = true;

        // 触发时间
        float time = UnityEngine.Random.Range(10, 31);
        yield return new WaitForSeconds(time);
        // Four times TotalAtk, scaled by the resistance rate.
        long damage = (long)(soldierInfoItem.TotalAtk * 4 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        RageRun = false;

        StartCoroutine(Rage());
    }

    // 常规技巧
    // 巨乌斯的威力
    private void ColossalMight()
    {
        int skillID = 22;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 5;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // By precedence, TotalAtk is added unscaled and the resistance rate multiplies only
            // the aspdLv / Aspd * aspdLv term. The result goes through three Attacking calls
            // rather than boss.Damaged.
            long damage = (long)(soldierInfoItem.TotalAtk + soldierInfoItem.soldier.aspdLv / soldierInfoItem.Aspd * soldierInfoItem.soldier.aspdLv * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            soldierInfoItem.Attacking(damage);
            soldierInfoItem.Attacking(damage);
            soldierInfoItem.Attacking(damage);
            // The figure shown is the total of the three calls.
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage * 3);
        }
    }

    // 魔力技巧
    // 疾风乱舞
    private IEnumerator Flurry()
    {
        int skillID = 23;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (FlurryRun)
            yield break;
        FlurryRun = true;

        float time = 120;
        yield return new WaitForSeconds(time);
        // Any unit can be drawn, this one included, and the draw happens after the 120 s wait.
        SoldierInfoItem temp = Manager.instace.soldierInfoItemList[UnityEngine.Random.Range(0, Manager.instace.soldierInfoItemList.Count)];
        // A unit already at or below 0.2 Aspd gains nothing, but the result is still shown.
        if (temp.Aspd > 0.2f)
            temp.SkillAspd += 0.005f;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        FlurryRun = false;

        StartCoroutine(Flurry());
    }

    // 魔力技巧
    // 为了梦想的激光枪
    private IEnumerator LaserGun()
    {
        int skillID = 24;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (LaserGunRun)
            yield break;
        LaserGunRun = true;

        float time = 10;
        yield return new WaitForSeconds(time);
        // Every 10 s, twice TotalAtk scaled by the resistance rate.
        long damage = (long)(soldierInfoItem.TotalAtk * 2 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        LaserGunRun = false;

        StartCoroutine(LaserGun());
    }

    // 魔力技巧
    // 齐射
    private void Salvo()
    {
        int skillID = 25;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 20;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // 2 * 2 makes four times TotalAtk, on a 20% chance.
            long damage = (long)(soldierInfoItem.TotalAtk * 2 * 2 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 魔力技巧
    // 充实的能量
    private IEnumerator EnergyFilling()
    {
        int skillID = 26;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (EnergyFillingRun)
            yield break;
        EnergyFillingRun = true;

        float time = 20;
        yield return new WaitForSeconds(time);
        // Nothing in this file takes this back, so the unit's SkillTempCritProb climbs by 1 every
        // 20 s, 3 a minute.
        soldierInfoItem.SkillTempCritProb += 1;
        EnergyFillingRun = false;

        StartCoroutine(EnergyFilling());
    }

    // 魔力技巧
    // 现实破灭
    private IEnumerator RealityImmo()
    {
        int skillID = 27;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (RealityImmoRun)
            yield break;
        RealityImmoRun = true;

        float time = 10;
        yield return new WaitForSeconds(time);
        // Deals the current Reality amount, scaled by the resistance rate, without spending any.
        long damage = (long)(Manager.instace.crystalPanel.Reality * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        RealityImmoRun = false;

        StartCoroutine(RealityImmo());
    }

    // 常规技巧
    // 进化
    private void Evolution()
    {
        int skillID = 28;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 1;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // A permanent +1 CritProb on a 1% roll, with no upper bound applied here.
            soldierInfoItem.CritProb++;
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    // 常规技巧
    // 分享
    private void Share()
    {
        int skillID = 29;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 2;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // Needs a second unit. The do-while below draws until it finds a unit other than this
            // one, so with only this unit it would never end.
            if (Manager.instace.soldierInfoItemList.Count >= 2)
            {
                // Gives a copy of this unit's TotalCritProb, up to 5, without lowering its own; a
                // value of 0 gives nothing and ends the skill.
                float crit = soldierInfoItem.TotalCritProb;
                if (crit == 0)
                    return;
                if (crit > 5)
                    crit = 5;
                int index;
                do
                {
                    index = UnityEngine.Random.Range(0, Manager.instace.soldierInfoItemList.Count);
                } while (Manager.instace.soldierInfoItemList[index] == soldierInfoItem);

                // Goes into the drawn unit's SkillTempCritProb, and nothing here takes it back.
                Manager.instace.soldierInfoItemList[index].SkillTempCritProb += crit;
                soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
            }
        }
    }

    // 常规技巧
    // 扭曲（合一）
    private void Unite()
    {
        int skillID = 30;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 5;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // Costs 50 Reality; with less, the roll is spent and nothing happens.
            if (Manager.instace.crystalPanel.Reality < 50)
                return;
            Manager.instace.crystalPanel.Reality -= 50;
            // CritProb rises only while TotalCritProb is under 100, but the atk gain of aspdLv *
            // atkLv still applies: aspdLv 3 and atkLv 4 add 12.
            if (soldierInfoItem.TotalCritProb < 100)
                soldierInfoItem.CritProb++;
            soldierInfoItem.SkillAtk += soldierInfoItem.soldier.aspdLv * soldierInfoItem.soldier.atkLv;
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    // 常规技巧
    // 融合
    private void Combine()
    {
        int skillID = 31;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // On every attack, deals this unit's TotalAtk plus that of a random unit. The random unit
        // can be this one, which gives twice its own TotalAtk.
        long damage = (long)((soldierInfoItem.TotalAtk + Manager.instace.soldierInfoItemList[UnityEngine.Random.Range(0, Manager.instace.soldierInfoItemList.Count)].TotalAtk) * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
    }

    // 常规技巧
    // 以太微粒
    private void EtherParticles()
    {
        int skillID = 32;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 4;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // Costs 100 Reality on a 4% roll, for five times TotalAtk.
            if (Manager.instace.crystalPanel.Reality < 100)
                return;
            Manager.instace.crystalPanel.Reality -= 100;
            long damage = (long)(soldierInfoItem.TotalAtk * 5 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 常规技巧
    // 吸收
    private void Absorb()
    {
        int skillID = 33;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // Every attack turns 1.5 times TotalAtk into Gold, so TotalAtk 1000 adds 1500.
        long addGold = (long)(soldierInfoItem.TotalAtk * 1.5f);
        Manager.instace.Gold += addGold;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, addGold);
    }

    // 觉醒技巧
    // 脉冲钻
    private IEnumerator PulseDrill()
    {
        int skillID = 34;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (PulseDrillRun)
            yield break;
        PulseDrillRun = true;

        // 触发时间
        int time = 80;
        yield return new WaitForSeconds(time);
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            if (Manager.instace.soldierInfoItemList[i].soldier.race == Race.Ogre)
            {
                // +20 crit to every Ogre for 20 s while the next 80 s cycle is already scheduled.
                Manager.instace.soldierInfoItemList[i].SkillTempCritProb += 20;
            }
        }
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        PulseDrillRun = false;
        StartCoroutine(PulseDrill());
        // The revert runs 20 s into the new 80 s wait and takes 20 from each Ogre in the list at
        // that moment.
        StartCoroutine(Pending(CanclePulseDrill()));
    }

    // 取消脉冲钻
    IEnumerator CanclePulseDrill()
    {
        // When StopSkill drains this revert, the wait is skipped.
        yield return new WaitForSeconds(20);
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            if (Manager.instace.soldierInfoItemList[i].soldier.race == Race.Ogre)
            {
                Manager.instace.soldierInfoItemList[i].SkillTempCritProb -= 20;
            }
        }
    }

    // 常规技巧
    // 加热飞弹
    private void HeatMissile()
    {
        int skillID = 35;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        float prob2 = 20;
        float prob5 = 10;
        // One roll picks the tier: 0 to 19 gives twice TotalAtk, 20 to 29 gives five times, and 30
        // and up gives nothing, so the chances are 20% and 10%.
        float currentProb = UnityEngine.Random.Range(0, 100);
        long damage = 0;
        if (currentProb < prob2)
        {
            damage = (long)(soldierInfoItem.TotalAtk * 2 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        }
        else if (currentProb < prob2 + prob5)
        {
            damage = (long)(soldierInfoItem.TotalAtk * 5 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        }
        else
        {
            return;
        }
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
    }

    // 常规技巧
    // 灵魂速度
    private void SoulSpeed()
    {
        int skillID = 36;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 没有攻速需要加成
        if (soldierInfoItem.Aspd <= 0.2f)
            return;
        // 触发概率
        int prob = 10;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // 20 Soul buys 0.001 SkillAspd, and with less Soul nothing is spent. The earlier Aspd
            // check means no Soul is spent on a unit already at 0.2.
            int soulLoss = 20;
            if (Manager.instace.crystalPanel.Soul < soulLoss)
                return;
            float aspd = 0.001f;
            Manager.instace.crystalPanel.Soul -= soulLoss;
            soldierInfoItem.SkillAspd += aspd;
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, -aspd);
        }
    }

    // 常规技巧
    // 灵魂吞噬
    private void SoulDevour()
    {
        int skillID = 37;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 10;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // Costs 200 Soul on a 10% roll. Each Ghost then gains its own lv times
            // SoulProduceRate, so lv 8 and rate 5 add 40.
            int soulLoss = 200;
            if (Manager.instace.crystalPanel.Soul < soulLoss)
                return;
            Manager.instace.crystalPanel.Soul -= soulLoss;
            for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
            {
                if (Manager.instace.soldierInfoItemList[i].soldier.race == Race.Ghost)
                {
                    Manager.instace.soldierInfoItemList[i].SkillAtk += Manager.instace.soldierInfoItemList[i].soldier.lv * Manager.instace.crystalPanel.SoulProduceRate;
                }
            }
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    // 觉醒技巧
    // 死亡凝视
    private IEnumerator DeathStaring()
    {
        int skillID = 38;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (DeathStaringRun)
            yield break;
        DeathStaringRun = true;

        // 触发时间
        int time = 8;
        yield return new WaitForSeconds(time);
        // Every 8 s, deals Soul * Soul_lv * 0.01 scaled by the resistance rate, with no Soul
        // spent: Soul 5000 and Soul_lv 2 give 100.
        long damage = (long)(Manager.instace.crystalPanel.Soul * Manager.instace.crystalPanel.Soul_lv * 0.01f * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        DeathStaringRun = false;

        StartCoroutine(DeathStaring());
    }

    // 觉醒技巧
    // 幽灵相接
    private IEnumerator GhostCombine()
    {
        int skillID = 39;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (GhostCombineRun)
            yield break;
        GhostCombineRun = true;

        // 触发时间
        int time = 10;
        yield return new WaitForSeconds(time);
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            if (Manager.instace.soldierInfoItemList[i].soldier.race == Race.Ghost)
            {
                // Every 10 s, each Ghost, this unit included if it is one, makes an extra
                // Attacking call with its own TotalAtk.
                Manager.instace.soldierInfoItemList[i].Attacking(Manager.instace.soldierInfoItemList[i].TotalAtk);
            }
        }
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        GhostCombineRun = false;

        StartCoroutine(GhostCombine());
    }

    // 觉醒技巧
    // 幽灵藕接
    private IEnumerator GhostClone()
    {
        int skillID = 40;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (GhostCloneRun)
            yield break;
        GhostCloneRun = true;

        // 触发时间
        float time = 60;
        yield return new WaitForSeconds(time);
        // Six times TotalAtk once a minute.
        long damage = (long)(soldierInfoItem.TotalAtk * 6 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        GhostCloneRun = false;

        StartCoroutine(GhostClone());
    }

    // 觉醒技巧
    // 灵魂斩
    private IEnumerator SoulSlash()
    {
        int skillID = 41;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;

        SoldierInfoItem temp = null;

        // The skill needs a unit whose soldier.id is 20 in the list, and the first one found
        // supplies the PanelAtk used below.
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++) {
            if(Manager.instace.soldierInfoItemList[i].soldier.id == 20) {
                temp = Manager.instace.soldierInfoItemList[i];
                break;
            }
        }

        // Without such a unit the coroutine ends before setting SoulSlashRun, so no loop runs
        // until InitCall tries again.
        if (temp == null)
            yield break;
        // 只运行一次
        if (SoulSlashRun)
            yield break;
        SoulSlashRun = true;

        // 触发时间
        int time = 90;
        yield return new WaitForSeconds(time);
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            if (Manager.instace.soldierInfoItemList[i].soldier.race == Race.Robot)
            {
                // temp is the reference found before the 90 s wait, and its PanelAtk is read now:
                // PanelAtk 10000 gives each Robot 300.
                Manager.instace.soldierInfoItemList[i].SkillAtk += (long)(temp.PanelAtk * 0.03f);
            }
        }
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        SoulSlashRun = false;

        StartCoroutine(SoulSlash());
    }

    // 觉醒技巧
    // 死亡强化
    private IEnumerator DeathPower()
    {
        int skillID = 42;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (DeathPowerRun)
            yield break;
        DeathPowerRun = true;

        // 触发时间
        int time = 8;
        yield return new WaitForSeconds(time);
        // Every 8 s, adds ten times PowerProduceRate to Power.
        long power = Manager.instace.crystalPanel.PowerProduceRate * 10;
        Manager.instace.crystalPanel.Power += power;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, power);
        DeathPowerRun = false;

        StartCoroutine(DeathPower());
    }

    // 觉醒技巧
    // 灵魂子弹
    private IEnumerator SoulBullet()
    {
        int skillID = 43;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (SoulBulletRun)
            yield break;
        SoulBulletRun = true;

        // 触发时间
        int time = 12;
        yield return new WaitForSeconds(time);
        // Every 12 s, adds eight times SpiritProduceRate to Spirit.
        long spirit = Manager.instace.crystalPanel.SpiritProduceRate * 8;
        Manager.instace.crystalPanel.Spirit += spirit;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, spirit);
        SoulBulletRun = false;

        StartCoroutine(SoulBullet());
    }

    // 觉醒技巧
    // 灵魂重生
    private IEnumerator SoulRebirth()
    {
        int skillID = 44;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (SoulRebirthRun)
            yield break;
        SoulRebirthRun = true;

        // 触发时间
        int time = 16;
        yield return new WaitForSeconds(time);
        // Every 16 s, adds six times RealityProduceRate to Reality.
        long reality = Manager.instace.crystalPanel.RealityProduceRate * 6;
        Manager.instace.crystalPanel.Reality += reality;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, reality);
        SoulRebirthRun = false;

        StartCoroutine(SoulRebirth());
    }

    // 觉醒技巧
    // 灵魂召唤
    private IEnumerator SoulCalling()
    {
        int skillID = 45;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (SoulCallingRun)
            yield break;
        SoulCallingRun = true;

        // 触发时间
        int time = 22;
        yield return new WaitForSeconds(time);
        // Every 22 s, adds four times SoulProduceRate to Soul.
        long soul = Manager.instace.crystalPanel.SoulProduceRate * 4;
        Manager.instace.crystalPanel.Soul += soul;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, soul);
        SoulCallingRun = false;

        StartCoroutine(SoulCalling());
    }

    // 觉醒技巧
    // 夜之帷幕
    private IEnumerator CurtainOfNight()
    {
        int skillID = 46;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (CurtainOfNightRun)
            yield break;
        CurtainOfNightRun = true;

        // 触发时间
        int time = 25;
        yield return new WaitForSeconds(time);
        // Every 25 s, adds twice TimeProduceRate to _Time.
        long _time = Manager.instace.crystalPanel.TimeProduceRate * 2;
        Manager.instace.crystalPanel._Time += _time;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, _time);
        CurtainOfNightRun = false;

        StartCoroutine(CurtainOfNight());
    }

    // 觉醒技巧
    // 大献祭
    private IEnumerator BigSacrifice()
    {
        int skillID = 47;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (BigSacrificeRun)
            yield break;
        BigSacrificeRun = true;

        // 触发时间
        int time = 30;
        yield return new WaitForSeconds(time);
        // Every 30 s, adds one SpaceProduceRate to Space.
        long space = Manager.instace.crystalPanel.SpaceProduceRate;
        Manager.instace.crystalPanel.Space += space;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, space);
        BigSacrificeRun = false;

        StartCoroutine(BigSacrifice());
    }

    // 常规技巧
    // 时停
    private void StopTime()
    {
        int skillID = 48;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;

        sbyte prob = 30;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // A 30% chance of an extra Attacking call with five times TotalAtk, already scaled by
            // the resistance rate.
            long damage = (long)(soldierInfoItem.TotalAtk * 5 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            soldierInfoItem.Attacking(damage);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 常规技巧
    // 闪击
    private void Flash()
    {
        int skillID = 49;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;

        sbyte prob = 20;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {         
            // A 20% chance of an extra Attacking call with TotalAtk.
            soldierInfoItem.Attacking(soldierInfoItem.TotalAtk);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    // 常规技巧
    // 过去视
    private void Seer()
    {
        int skillID = 50;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;

        float prob = 10;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // On a 10% roll, calls each of the six Product methods of crystalPanel once.
            Manager.instace.crystalPanel.ProductPower();
            Manager.instace.crystalPanel.ProductSpirit();
            Manager.instace.crystalPanel.ProductReality();
            Manager.instace.crystalPanel.ProductSoul();
            Manager.instace.crystalPanel.ProductTime();
            Manager.instace.crystalPanel.ProductSpace();
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    // 常规技巧
    // 空间缩短
    private void TimeShrink()
    {
        int skillID = 51;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;

        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            if (Manager.instace.soldierInfoItemList[i].soldier.race == Race.Ghost)
            {
                // Every Ghost gains this unit's NextLvAtkGain, not its own.
                Manager.instace.soldierInfoItemList[i].SkillAtk += soldierInfoItem.NextLvAtkGain;
            }
        }
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
    }

    // 常规技巧
    // 希望
    private void Hope()
    {
        int skillID = 52;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 5;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            long damage = 0;
            for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
            {
                // Sums TotalAtk over all units and deals it without the resistance rate.
                damage += Manager.instace.soldierInfoItemList[i].TotalAtk;
            }
            // In C#'s default unchecked arithmetic, a sum past long.MaxValue wraps negative. That
            // case is set to 9e18, just under long.MaxValue of about 9.22e18.
            if (damage < 0)
                damage = 9000000000000000000;
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 重置技巧
    // 净化
    private IEnumerator Purfication()
    {
        int skillID = 53;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (PurficationRun)
            yield break;
        PurficationRun = true;

        float time = 100;
        yield return new WaitForSeconds(time);

        float keep = 10;
        List<float> values = new List<float>();
        // Halves every resistance value of the current boss and records the halved value, which
        // equals the amount removed: 0.4 becomes 0.2 and 0.2 is recorded.
        for (sbyte i = 0; i < Manager.instace.boss.resistanceValue.Count; i++)
        {
            Manager.instace.boss.resistanceValue[i] *= 0.5f;
            values.Add(Manager.instace.boss.resistanceValue[i]);
        }
        // The boss id is passed so the revert restores resistance only on the same boss; the hold
        // lasts 10 s.
        StartCoroutine(Pending(_purfication(keep, Manager.instace.boss.bossID, values)));
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
    }

    IEnumerator _purfication(float keep, string bossID, List<float> values)
    {
        yield return new WaitForSeconds(keep);
        // If the boss changed during the hold, nothing is restored. Either way the loop restarts,
        // so a full cycle is 110 s.
        if (Manager.instace.boss.bossID == bossID)
            for (sbyte i = 0; i < Manager.instace.boss.resistanceValue.Count; i++)
                Manager.instace.boss.resistanceValue[i] += values[i];
        PurficationRun = false;

        StartCoroutine(Purfication());
    }

    // 常规技巧
    // 迷惑时间
    private void MisleadTime()
    {
        int skillID = 54;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            if (Manager.instace.soldierInfoItemList[i].soldier.race == Race.Ancient)
            {
                // Each Ancient gains five times its own NextLvAtkGain.
                Manager.instace.soldierInfoItemList[i].SkillAtk += Manager.instace.soldierInfoItemList[i].NextLvAtkGain * 5;
            }
        }
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
    }

    // 常规技巧
    // 大爆炸
    private void BigBoom()
    {
        int skillID = 55;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;

        // On every attack, deals the sum of all six resources scaled by the resistance rate, and
        // none is spent.
        long damage = (long)((Manager.instace.crystalPanel.Power + Manager.instace.crystalPanel.Spirit + Manager.instace.crystalPanel.Soul + Manager.instace.crystalPanel.Reality + Manager.instace.crystalPanel._Time + Manager.instace.crystalPanel.Space) * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
    }

    // 重置技巧
    // 伟力
    private IEnumerator Titan()
    {
        int skillID = 56;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (TitanRun)
            yield break;
        TitanRun = true;

        float time = 50;
        float keepTime = 20;
        yield return new WaitForSeconds(time);
        // After 50 s, twice PanelAtk goes onto SkillTempAtk for 20 s. The revert restarts the
        // loop, so a cycle is 70 s.
        long result = soldierInfoItem.PanelAtk * 2;
        soldierInfoItem.SkillTempAtk += result;
        StartCoroutine(Pending(CancleTitan(keepTime, result)));
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, result);
    }

    IEnumerator CancleTitan(float keepTime, long result)
    {
        yield return new WaitForSeconds(keepTime);
        // Removes the same amount that was added, even if PanelAtk changed meanwhile.
        soldierInfoItem.SkillTempAtk -= result;
        TitanRun = false;

        StartCoroutine(Titan());
    }

    // 常规技巧
    // 希冀
    private void Wish()
    {
        int skillID = 57;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
        {
            if (WishRun)
            {
                for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
                {
                    // Removes what this unit was given; a unit bought since was given nothing.
                    float given;
                    if (wishApsd.TryGetValue(Manager.instace.soldierInfoItemList[i], out given))
                    {
                        Manager.instace.soldierInfoItemList[i].SkillTempAspd -= given;
                    }
                    // Refreshes the shown speed of every unit, whether it was given any or not.
                    Manager.instace.soldierInfoItemList[i].UpdateShowAspd();
                }
                WishRun = false;
            }
            return;
        }
        // 只运行一次
        if (WishRun)
            return;
        WishRun = true;
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            // Gives 0.1 or whatever is left above the 0.2 floor, whichever is less: TotalAspd 0.25
            // gives 0.05, and TotalAspd 1.0 gives 0.1. The amount is stored per unit so removal
            // takes back exactly that.
            float speed = Manager.instace.soldierInfoItemList[i].TotalAspd - 0.2f;
            if (speed >= 0.1f)
            {
                Manager.instace.soldierInfoItemList[i].SkillTempAspd += 0.1f;
                wishApsd[Manager.instace.soldierInfoItemList[i]] = 0.1f;
            }
            else
            {
                Manager.instace.soldierInfoItemList[i].SkillTempAspd += speed;
                wishApsd[Manager.instace.soldierInfoItemList[i]] = speed;
            }
            Manager.instace.soldierInfoItemList[i].UpdateShowAspd();
        }
    }

    // 常规技巧
    // 空间扭曲
    private void SpaceWarps()
    {
        int skillID = 58;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;

        // On every attack, deals TotalAtk divided by TotalAspd, so a lower TotalAspd hits harder:
        // 1000 / 0.5 = 2000 before the resistance rate.
        long damage = (long)(soldierInfoItem.TotalAtk / soldierInfoItem.TotalAspd * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
    }

    // 常规技巧
    // 召唤
    private IEnumerator Summon()
    {
        int skillID = 59;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (SummonRun)
            yield break;
        SummonRun = true;

        float time = 35;

        yield return new WaitForSeconds(time);
        // After each 35 s wait, a 50% chance to call Manager.instace.Summon.
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            Manager.instace.Summon();
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
        SummonRun = false;

        StartCoroutine(Summon());
    }

    // 常规技巧
    // 死亡之镰
    private IEnumerator EvilScythe()
    {
        int skillID = 60;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (EvilScytheRun)
            yield break;
        EvilScytheRun = true;

        // 触发时间
        int time = 90;
        yield return new WaitForSeconds(time);
        // Any unit can be drawn, this one included.
        SoldierInfoItem deathSoldier = Manager.instace.soldierInfoItemList[UnityEngine.Random.Range(0, Manager.instace.soldierInfoItemList.Count)];
        // Disabling the component, presumably to stop the unit from acting, lasts 10 s. Then the
        // unit gets 5x PanelAtk for another 10 s. EvilScytheRun clears only at the end, where the
        // next cycle starts.
        deathSoldier.enabled = false;
        int keepTime = 10;
        StartCoroutine(Pending(SoldierRelive(keepTime, deathSoldier)));
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
    }

    /// <summary>
    /// The coroutines belong to this AllSkill, so disabling a SoldierInfoItem, even this unit's
    /// own, does not stop them. After 10 s the unit is enabled again and five times its PanelAtk is
    /// added.
    /// </summary>
    IEnumerator SoldierRelive(int keepTime, SoldierInfoItem deathSoldier)
    {
        yield return new WaitForSeconds(keepTime);
        deathSoldier.enabled = true;
        long tempAtk = deathSoldier.PanelAtk * 5;
        deathSoldier.SkillTempAtk += tempAtk;
        // The removal is also wrapped in Pending, so StopSkill drains both steps in one pass.
        StartCoroutine(Pending(CancleEvilScythe(keepTime, deathSoldier, tempAtk)));
    }

    IEnumerator CancleEvilScythe(int keepTime, SoldierInfoItem deathSoldier, long tempAtk)
    {
        yield return new WaitForSeconds(keepTime);
        // Takes back the same tempAtk and restarts the loop, so the full cycle is 90 + 10 + 10 =
        // 110 s.
        deathSoldier.SkillTempAtk -= tempAtk;
        EvilScytheRun = false;

        StartCoroutine(EvilScythe());
    }

    // 常规技巧
    // 恶魔的呼唤
    private void DevilCry()
    {
        int skillID = 61;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        if (UnityEngine.Random.Range(0, 100) >= 1)
            return;
        // Boss id n is row n + 1 of bossData (row 0 is the header), and its first comma field, the
        // boss's full hp, is parsed as a long.
        if (Manager.instace.boss.bossID == "0")
            return;
        // 1% of the boss's full hp, so a listed hp of 5000000 gives 50000.
        long damage = (long)(long.Parse(Manager.instace.bossData[int.Parse(Manager.instace.boss.bossID) + 1].Split(',')[0]) * 0.01f);
        // Lowers Hp directly, skipping boss.Damaged and resistance, and credits the unit's
        // totalDamage itself.
        Manager.instace.boss.Hp -= damage;
        soldierInfoItem.totalDamage += damage;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
    }

    // 常规技巧
    // 关联
    private void Relevance()
    {
        int skillID = 62;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;

        // lv 20 and Space 300 add 6000 SkillAtk, without spending Space.
        long atkAdd = soldierInfoItem.soldier.lv * Manager.instace.crystalPanel.Space;
        soldierInfoItem.SkillAtk += atkAdd;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, atkAdd);
    }

    // 常规技巧
    // 审判
    private IEnumerator Judge()
    {
        int skillID = 63;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (JudgeRun)
            yield break;
        JudgeRun = true;

        float time = 20;
        yield return new WaitForSeconds(time);

        // The int Random.Range(0, 11) gives a multiplier of 0 to 10, so about one cycle in eleven
        // deals nothing.
        long damage = (long)(soldierInfoItem.TotalAtk * UnityEngine.Random.Range(0, 11) * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        JudgeRun = false;

        StartCoroutine(Judge());
    }

    // 常规技巧
    // 神圣忠告
    private IEnumerator Cordial()
    {
        int skillID = 64;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (CordialRun)
            yield break;
        CordialRun = true;

        int time = 60;
        yield return new WaitForSeconds(time);

        // lv * 10000 divided by TotalAspd: lv 5 and TotalAspd 0.5 give 100000 to every unit for 10
        // s.
        long atkAdd = (long)(soldierInfoItem.soldier.lv * 10000 / soldierInfoItem.TotalAspd);
        List<SoldierInfoItem> tempSoldier = new List<SoldierInfoItem>();
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            Manager.instace.soldierInfoItemList[i].SkillTempAtk += atkAdd;
            // The snapshot lets the revert take back from exactly the units that were buffed, even
            // if the list changes meanwhile.
            tempSoldier.Add(Manager.instace.soldierInfoItemList[i]);
        }

        int keepTime = 10;
        StartCoroutine(Pending(cordial(atkAdd, tempSoldier, keepTime)));
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
    }

    IEnumerator cordial(long atkAdd, List<SoldierInfoItem> tempSoldier, int keepTime)
    {
        yield return new WaitForSeconds(keepTime);
        for (int i = 0; i < tempSoldier.Count; i++)
        {
            tempSoldier[i].SkillTempAtk -= atkAdd;
        }
        CordialRun = false;

        StartCoroutine(Cordial());
    }

    // 常规技巧
    // 爱的赞礼
    private IEnumerator LovesPraise()
    {
        int skillID = 65;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (LovesPraiseRun)
            yield break;
        LovesPraiseRun = true;

        int time = 60;
        yield return new WaitForSeconds(time);

        // With integer levels the / 10 truncates, so the gift rises 0.1 per full 10 levels past
        // openLv. For example, lv 35 and openLv 10 give 0.2 + 2 * 0.1 = 0.4, and the cap of 1 is
        // reached at 80 levels past openLv.
        float aspd = 0.2f + (soldierInfoItem.soldier.lv - Manager.instace.skillDes[skillID].openLv) / 10 * 0.1f;
        if (aspd > 1)
            aspd = 1;
        List<SoldierInfoItem> tempSoldier = new List<SoldierInfoItem>();
        List<float> aspds = new List<float>();
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            // Each unit gets the gift or only its room above the 0.2 floor, whichever is less, and
            // the parallel lists record who got how much.
            float speed = Manager.instace.soldierInfoItemList[i].TotalAspd - 0.2f;
            if (speed >= aspd)
            {
                Manager.instace.soldierInfoItemList[i].SkillTempAspd += aspd;
                aspds.Add(aspd);
            }
            else
            {
                Manager.instace.soldierInfoItemList[i].SkillTempAspd += speed;
                aspds.Add(speed);
            }
            tempSoldier.Add(Manager.instace.soldierInfoItemList[i]);
        }

        int keepTime = 10;
        StartCoroutine(Pending(Loverspraise(aspds, tempSoldier, keepTime)));
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
    }

    IEnumerator Loverspraise(List<float> aspds, List<SoldierInfoItem> tempSoldier, int keepTime)
    {
        yield return new WaitForSeconds(keepTime);
        for (int i = 0; i < tempSoldier.Count; i++)
        {
            // Removes from each unit what was recorded for it, matched by index in the parallel
            // lists.
            tempSoldier[i].SkillTempAspd -= aspds[i];
        }
        LovesPraiseRun = false;

        StartCoroutine(LovesPraise());
    }

    // 常规技巧
    // 力量吸收
    private void PowerAbsorb()
    {
        int skillID = 66;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;

        // Adds the unit's NextLvAtkGain to SkillAtk once more.
        long atkAdd = soldierInfoItem.NextLvAtkGain;
        soldierInfoItem.SkillAtk += atkAdd;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, atkAdd);
    }

    // 常规技巧
    // 虔诚信徒
    private void DevoutFollower()
    {
        int skillID = 67;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 50;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            long atkAdd = 0;
            // The int Random.Range(0, 6) picks one of the six cases evenly. The chosen resource
            // times 10 is added to SkillAtk, and the resource is not spent.
            switch (UnityEngine.Random.Range(0, 6))
            {
                case 0:
                    atkAdd = Manager.instace.crystalPanel.Power * 10;
                    break;
                case 1:
                    atkAdd = Manager.instace.crystalPanel.Spirit * 10;
                    break;
                case 2:
                    atkAdd = Manager.instace.crystalPanel.Reality * 10;
                    break;
                case 3:
                    atkAdd = Manager.instace.crystalPanel.Soul * 10;
                    break;
                case 4:
                    atkAdd = Manager.instace.crystalPanel._Time * 10;
                    break;
                case 5:
                    atkAdd = Manager.instace.crystalPanel.Space * 10;
                    break;
            }
            soldierInfoItem.SkillAtk += atkAdd;
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, atkAdd);
        }
    }

    // 常规技巧
    // 狂暴
    private void Enraged()
    {
        int skillID = 68;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 5;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // TotalAtk times level, scaled by the resistance rate.
            long damage = (long)(soldierInfoItem.TotalAtk * soldierInfoItem.soldier.lv * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            // A product beyond the range of long has no defined result when cast in unchecked
            // code. A negative result and anything above 9e18 are both set to 9e18.
            if(damage > 9000000000000000000 || damage < 0)
                damage = 9000000000000000000;
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 常规技巧
    // 流星雨
    private void MeteorShower()
    {
        int skillID = 69;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;

        // On every attack, deals Reality plus Space scaled by the resistance rate, with neither
        // spent.
        long damage = (long)((Manager.instace.crystalPanel.Reality + Manager.instace.crystalPanel.Space) * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
    }

    // 常规技巧
    // 冰
    private void IceDown()
    {
        int skillID = 70;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        icedownCount++;
        if (icedownCount < 5)
            return;
        icedownCount = 0;

        // lv * Soul * 0.01: lv 10 with Soul 2000 gives 200 before the resistance rate, and no Soul
        // is spent.
        long damage = (long)(soldierInfoItem.soldier.lv * Manager.instace.crystalPanel.Soul * 0.01f * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
        Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
    }

    // 常规技巧
    // 革命（火）
    private void Revolution()
    {
        int skillID = 71;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 触发概率
        int prob = 1;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            float multiple = 0.01f;
            // 1% of the boss's current Hp, so each hit shrinks as Hp falls: Hp 1000000 gives
            // 10000. It skips boss.Damaged and resistance.
            long damage = (long)(Manager.instace.boss.Hp * multiple);
            Manager.instace.boss.Hp -= damage;
            soldierInfoItem.totalDamage += damage;
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, damage);
        }
    }

    // 重置技巧
    // 书写规则
    private IEnumerator WriteAngle()
    {
        int skillID = 72;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (WriteAngleRun)
            yield break;
        WriteAngleRun = true;

        int time = 100;
        yield return new WaitForSeconds(time);

        int prob = 10;
        // After each 100 s wait, only a 10% roll goes on; otherwise the loop restarts with no
        // effect.
        if (UnityEngine.Random.Range(0, 100) >= prob)
        {
            WriteAngleRun = false;
            StartCoroutine(WriteAngle());
            yield break;
        }
        float resistance = 0.01f;
        for (sbyte i = 0; i < Manager.instace.boss.resistanceValue.Count; i++)
        {
            // Each resistance value drops by 0.01 but not below 0, so 0.005 becomes 0.
            if (Manager.instace.boss.resistanceValue[i] >= resistance)
            {
                Manager.instace.boss.resistanceValue[i] -= resistance;
            }
            else
            {
                Manager.instace.boss.resistanceValue[i] = 0;
            }
        }
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        WriteAngleRun = false;

        StartCoroutine(WriteAngle());
    }

    // 常规技巧
    // 力量控制（电）
    private void PowerControl()
    {
        int skillID = 73;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 只运行一次
        if (primaryGemsController)
            return;
        // 触发概率
        int prob = 5;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            int spaceLoss = 100;
            int powerLoss = 100;
            // Needs 100 Power and 100 Space; with less of either, the roll is spent and nothing
            // happens.
            if (Manager.instace.crystalPanel.Power < powerLoss || Manager.instace.crystalPanel.Space < spaceLoss)
                return;
            long damage = (long)(soldierInfoItem.TotalAtk * 2 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.crystalPanel.Power -= powerLoss;
            Manager.instace.crystalPanel.Space -= spaceLoss;
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            // Half of this unit's PanelAtk goes to every unit's SkillTempAtk for 10 s. tempList
            // records those units so the revert reaches the same ones.
            long addAtk = (long)(soldierInfoItem.PanelAtk * 0.5f);
            List<SoldierInfoItem> tempList = new List<SoldierInfoItem>();
            for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
            {
                Manager.instace.soldierInfoItemList[i].SkillTempAtk += addAtk;
                tempList.Add(Manager.instace.soldierInfoItemList[i]);
            }
            float time = 10;
            StartCoroutine(Pending(PrimaryGemscontroller(time, tempList, addAtk)));
            // Set after the revert is started, but that revert is still waiting its 10 s, so it
            // cannot clear the flag first.
            primaryGemsController = true;
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    IEnumerator PrimaryGemscontroller(float time, List<SoldierInfoItem> tempList, long addAtk)
    {
        yield return new WaitForSeconds(time);
        for (int i = 0; i < tempList.Count; i++)
        {
            tempList[i].SkillTempAtk -= addAtk;
        }
        primaryGemsController = false;
    }

    // 常规技巧
    // 救援（光）
    private IEnumerator Rescue()
    {
        int skillID = 74;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (RescueRun)
            yield break;
        RescueRun = true;

        float time = 120;
        yield return new WaitForSeconds(time);
        long addAtk = Manager.instace.crystalPanel.Space + Manager.instace.crystalPanel.Spirit;
        // Only the unit at index 0 of the list gains Space + Spirit, whichever unit that is, and
        // neither resource is spent.
        Manager.instace.soldierInfoItemList[0].SkillAtk += addAtk;
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, addAtk);

        RescueRun = false;
        StartCoroutine(Rescue());
    }

    // 常规技巧
    // 精神激励
    private void SpiritMotivate()
    {
        int skillID = 75;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 只运行一次
        if (spiritMotivate)
            return;
        // 触发概率
        int prob = 10;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            int spaceLoss = 100;
            int spiritLoss = 100;
            if (Manager.instace.crystalPanel.Space < spaceLoss || Manager.instace.crystalPanel.Spirit < spiritLoss)
                return;
            // Set only once both costs are affordable, so a failed check leaves the skill free to
            // roll again.
            spiritMotivate = true;
            long damage = (long)(soldierInfoItem.TotalAtk * 8 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.crystalPanel.Spirit -= spiritLoss;
            Manager.instace.crystalPanel.Space -= spaceLoss;
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            // Up to 0.5 per unit, limited to each unit's room above the 0.2 floor and recorded per
            // unit for the revert.
            float aspd = 0.5f;
            List<SoldierInfoItem> tempList = new List<SoldierInfoItem>();
            List<float> aspds = new List<float>();
            for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
            {
                float speed = Manager.instace.soldierInfoItemList[i].TotalAspd - 0.2f;
                if (speed >= aspd)
                {
                    Manager.instace.soldierInfoItemList[i].SkillTempAspd += aspd;
                    aspds.Add(aspd);
                }
                else
                {
                    Manager.instace.soldierInfoItemList[i].SkillTempAspd += speed;
                    aspds.Add(speed);
                }
                tempList.Add(Manager.instace.soldierInfoItemList[i]);
            }
            float keepTime = 10;
            StartCoroutine(Pending(IntermediateGemscontroller(keepTime, tempList, aspds)));
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    IEnumerator IntermediateGemscontroller(float keepTime, List<SoldierInfoItem> tempList, List<float> aspds)
    {
        yield return new WaitForSeconds(keepTime);
        for (int i = 0; i < tempList.Count; i++)
        {
            tempList[i].SkillTempAspd -= aspds[i];
        }
        spiritMotivate = false;
    }

    // 常规技巧
    // 论说与记载
    private void SpeechAndWrite()
    {
        // Not gated on this unit. If any unit whose race comes after Woman owns id 76 and has
        // reached openLv, this unit gains the current Reality once; break stops a second owner
        // from adding it again.
        int skillID = 76;
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            if (Manager.instace.soldierInfoItemList[i].soldier.race > Race.Woman)
            {
                if (Manager.instace.soldierInfoItemList[i].skillIDList.Contains(skillID))
                {
                    if (Manager.instace.soldierInfoItemList[i].soldier.lv >= Manager.instace.skillDes[skillID].openLv)
                    {
                        soldierInfoItem.SkillAtk += Manager.instace.crystalPanel.Reality;
                        break;
                    }
                }
            }
        }
    }

    // 常规技巧
    // 现实折磨
    private void RealityBefall()
    {
        int skillID = 77;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            return;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            return;
        // 只运行一次
        if (realityBefall)
            return;
        // 触发概率
        int prob = 10;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            int spaceLoss = 100;
            int realityLoss = 100;
            if (Manager.instace.crystalPanel.Reality < realityLoss || Manager.instace.crystalPanel.Space < spaceLoss)
                return;
            long damage = (long)(soldierInfoItem.TotalAtk * 10 * Manager.instace.boss.Resistance_DamageRate(soldierInfoItem.soldier.race));
            Manager.instace.crystalPanel.Reality -= realityLoss;
            Manager.instace.crystalPanel.Space -= spaceLoss;
            Manager.instace.boss.Damaged(damage, soldierInfoItem, true);
            float crit = 20;
            List<SoldierInfoItem> tempList = new List<SoldierInfoItem>();
            for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
            {
                // Only units under 100 TotalCritProb get the +20, so 90 becomes 110. tempList
                // keeps those units so the revert reaches the same ones.
                if (Manager.instace.soldierInfoItemList[i].TotalCritProb < 100)
                {
                    Manager.instace.soldierInfoItemList[i].SkillTempCritProb += crit;
                    tempList.Add(Manager.instace.soldierInfoItemList[i]);
                }
            }
            float time = 10;
            StartCoroutine(Pending(Seniogems(time, tempList, crit)));
            realityBefall = true;
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        }
    }

    IEnumerator Seniogems(float time, List<SoldierInfoItem> tempList, float crit)
    {
        yield return new WaitForSeconds(time);
        for (int i = 0; i < tempList.Count; i++)
        {
            tempList[i].SkillTempCritProb -= crit;
        }
        realityBefall = false;
    }

    // 常规技巧
    // 破灭日
    private IEnumerator DestroyDay()
    {
        int skillID = 78;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (DestroyDayRun)
            yield break;
        DestroyDayRun = true;

        int time = 150;
        yield return new WaitForSeconds(time);
        // Every 150 s, 1% of this unit's PanelAtk, truncated, goes to every unit's SkillAtk for
        // good: PanelAtk 50000 gives 500.
        long atkAdd = (long)(soldierInfoItem.PanelAtk * 0.01f);
        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
        {
            Manager.instace.soldierInfoItemList[i].SkillAtk += atkAdd;
        }
        soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName);
        DestroyDayRun = false;

        StartCoroutine(DestroyDay());
    }

    // 常规技巧
    // 全知全能
    private IEnumerator AlmightyOmniscient()
    {
        int skillID = 79;
        // 技巧开放等级
        if (Manager.instace.skillDes[skillID].openLv > soldierInfoItem.soldier.lv)
            yield break;
        // 符合条件
        if (soldierInfoItem.skillIDList.Contains(skillID) == false)
            yield break;
        // 只运行一次
        if (AlmightyOmniscientRun)
            yield break;
        AlmightyOmniscientRun = true;

        float time = 120;
        yield return new WaitForSeconds(time);
        int prob = 5;
        if (UnityEngine.Random.Range(0, 100) < prob)
        {
            // On a 5% roll every 120 s, the int Random.Range(1, 6) adds 1 to 5 Gem.
            int gem = UnityEngine.Random.Range(1, 6);
            Manager.instace.Gem += gem;
            soldierInfoItem.ShowSkillResult(Manager.instace.skillDes[skillID].skillName, gem);
        }
        AlmightyOmniscientRun = false;

        StartCoroutine(AlmightyOmniscient());
    }
}
