/*
 * Skill layer that links each skill to the BossMonster on the same GameObject. Subclasses call
 * base.Init first so bossMonster is set before they read its colliders. StorageLogic runs a charge
 * loop: CheckLoop waits for m_iStorageMinFrame, then Loop replays frames min to max for
 * m_fStorageTime seconds and resets the animation.
 */
using UnityEngine;

public class BossSkillStorage : BossSkillBase
{

    public enum StorageState
    {
        Wait,
        Loop,
        CheckLoop,
    }

    public float m_fStorageTime;

    public int m_iStorageMinFrame;
    public int m_iStorageMaxFrame;

    private GameObject storageEff;

    private float m_fCurStorageTime;

    StorageState curStorageState;

    public BossMonster bossMonster
    {
        get;
        set;
    }

    protected override void Init()
    {
        // Init runs from BossSkillBase.Start, so bossMonster is null before the component has
        // started.
        bossMonster = GetComponent<BossMonster>();
    }

    public override void StartAtk()
    {
        base.StartAtk();
    }

    public override bool Logic()
    {
        // Returns false here; concrete skills override it to report completion.
        return false;
    }

    private void StorageLogic()
    {
        switch (curStorageState)
        {
            case StorageState.Wait:
                break;
            case StorageState.Loop:
                bossMonster.AnimLoopPlay(animName, m_iStorageMinFrame, m_iStorageMaxFrame, 0.5f);
                m_fCurStorageTime += Time.deltaTime;
                if(m_fCurStorageTime>= m_fStorageTime)
                {
                    bossMonster.ResetAnim(animName);
                    SetStorageState(StorageState.Wait);
                }
                break;
            case StorageState.CheckLoop:
                if(bossMonster.GetCurFrame(animName)>= m_iStorageMinFrame)
                {
                    m_fCurStorageTime = 0;
                    SetStorageState(StorageState.Loop);
                }
                break;
        }
    }

    void SetStorageState(StorageState _state)
    {
        curStorageState = _state;
    }
}
