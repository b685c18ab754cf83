/*
 * Runs one enemy through a finite-state machine with idle, chase, attack and death states, built
 * in Start and ticked from Update and FixedUpdate. The states call back into EnemyStateDecide,
 * which picks the next state from the distance to the player, and into EnemyMove, EnemyRotate and
 * AttackState for motion and damage. Damage arrives through EnemyHitUp, which updates the health
 * slider and calls EnemyDeath at zero. Death removes the rigidbody and awards player stats. A
 * repeating check destroys the enemy once it falls below y = -100.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyManager : MangerBase
{
    /// <summary>
    /// With 10 and 30, distances under 10 attack, 10 up to 30 chase, and over 30 idle. At exactly
    /// 30 neither branch runs, so the current state is kept.
    /// </summary>
    public float sightRange = 30f;
    public float attackRange = 10f;
    [HideInInspector]
    public Animator mAnimator;

    private FSMSystem enemyFSMSystem;

    public GameObject playerModel => playerManager.playerObj;
    private GameObject enemyModel;

    public float hp = 100f;
    private Rigidbody mRigidbody;
    private Vector3 movingDirect;

    public EnemyType enemyType;

    /// <summary>
    /// Maximum health captured in Awake; it is the slider's denominator.
    /// </summary>
    public float tempHP;
    public Slider hpSlider;
    public void Awake()
    {
        mRigidbody = transform.GetComponent<Rigidbody>();
        // The first child must carry the Animator, and movement follows that child's forward.
        enemyModel = transform.GetChild(0).gameObject;
        mAnimator = enemyModel.GetComponent<Animator>();
        hpSlider = transform.Find("HPCanvas/HPSlider").GetComponent<Slider>();
        tempHP = hp;

    }

    public void Start()
    {
        InitFSMSystem();
        // Every 4 s after an initial 4 s delay; it keeps running until the object is destroyed.
        InvokeRepeating("EnemyCheckPosition", 4, 4f);
    }

    public void InitFSMSystem()
    {
        EnemyIdleState enemyIdleState = new EnemyIdleState(EnemyStateConst.EnemyIdleState, this);
        EnemyChaseState enemyChaseState = new EnemyChaseState(EnemyStateConst.EnemyChaseState, this);
        EnemyAttackState enemyAttackState = new EnemyAttackState(EnemyStateConst.EnemyAttackState, this);

        EnemyDeathState enemyDeathState = new EnemyDeathState(EnemyStateConst.EnemyDeathState, this);

        enemyFSMSystem = new FSMSystem(enemyIdleState);
        enemyFSMSystem.AddState(enemyChaseState);
        enemyFSMSystem.AddState(enemyAttackState);
        enemyFSMSystem.AddState(enemyDeathState);
    }

    public void Update()
    {
        enemyFSMSystem.Update();
    }

    public void FixedUpdate()
    {
        enemyFSMSystem.FixedUpdate();
    }


    #region 状态切换函数
    public void PerformTranslate(int id)
    {
        enemyFSMSystem.PerformTranslate(id);
    }
    //闲置状态
    public void EnemyIdle()
    {
        PerformTranslate(EnemyStateConst.EnemyIdleState);
    }
    //追逐状态
    public void EnemyChase()
    {
        PerformTranslate(EnemyStateConst.EnemyChaseState);
    }

    //攻击状态
    public void EnemyAttack()
    {
        PerformTranslate(EnemyStateConst.EnemyAttackState);
    }

    //死亡状态
    public void EnemyDeath()
    {
        // The state switch comes first so the Death animation starts. Removing the rigidbody stops
        // movement, because EnemyMove returns early once mRigidbody is gone. Making the collider a
        // trigger stops it from blocking bodies.
        PerformTranslate(EnemyStateConst.EnemyDeathState);
        Destroy(mRigidbody);
        GetComponent<BoxCollider>().isTrigger = true;
        // If either manager is missing, rewards are skipped, but the physics changes above still
        // happen.
        if (playerManager == null || playerDataManager==null)
        {
            return;
        }
        if (playerManager.seekEnemyList.Contains(this))
        {
            playerManager.seekEnemyList.Remove(this);
        }

        playerDataManager.AddHP();
        UIAdPanelScirpt.Instance.hpLowEnable = true;
        playerDataManager.AddEmpirical(700f);
        playerDataManager.AddAdventurePoints(210f);
    }

    public void EnemyStateDecide()
    {
        // No decision is made while there is no player or the player is dead, so the enemy stays
        // in its current state.
        if (playerModel == null || playerManager.PlayerIsDeath())
        {
            return;
        }
        float currentRange = Vector3.Distance(transform.position, playerModel.transform.position);
        if (currentRange<attackRange)
        {
            // Only Invasive enemies switch to attack. A Gentle enemy within attackRange keeps its
            // state but is still added to seekEnemyList.
            if (enemyType== EnemyType.Invasive)
            {
                EnemyAttack();
            }
            // seekEnemyList holds the enemies within attackRange, and the Contains checks keep
            // each one in it at most once.
            if (!playerManager.seekEnemyList.Contains(this))
            {
                playerManager.seekEnemyList.Add(this);
            }
        }
        else
        {
            if (playerManager.seekEnemyList.Contains(this))
            {
                playerManager.seekEnemyList.Remove(this);
            }
            // These are two separate checks rather than an else, so a distance exactly equal to
            // sightRange matches neither.
            if (currentRange>sightRange)
            {
                EnemyIdle();
            }
            if (currentRange < sightRange)
            {
                EnemyChase();
            }
        }
    }
    #endregion


    public void EnemyMove(float walkSpeed = 5f)
    {
        if (mRigidbody == null)
        {
            return;
        } 
        // Horizontal velocity is replaced and vertical velocity kept, so gravity still acts.
        // Example: speed 5 facing +z gives (0, vy, 5).
        movingDirect = enemyModel.transform.forward * walkSpeed;
        mRigidbody.velocity = new Vector3(movingDirect.x, mRigidbody.velocity.y, movingDirect.z);
    }

    public void EnemyRotate(float rotateSpeed=8f)
    {
        if (playerModel==null || playerManager.PlayerIsDeath())
        {
            return;
        }
        // Both enemy types turn the same way, and any other type does not turn. At 60 fps, Slerp
        // by 8 × deltaTime covers about 13% of the remaining angle per frame.
        switch (enemyType)
        {
            case EnemyType.Gentle:
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(playerModel.transform.position - transform.position), rotateSpeed * Time.deltaTime);
                break;
            case EnemyType.Invasive:
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(playerModel.transform.position - transform.position), rotateSpeed * Time.deltaTime);
                break;
        }
    }

    /// <summary>
    /// Example: with hp 100, a hit of 30 leaves 70 and sets the slider to 0.7.
    /// </summary>
    public void EnemyHitUp(float atk)
    {
        hp -= atk;
        hpSlider.value = hp / tempHP;
        if (hp <= 0)
        {
            // Any hit at hp <= 0 calls EnemyDeath again, so rewards repeat if damage continues
            // after death.
            EnemyDeath();
            hpSlider.gameObject.SetActive(false);
        }
    }

    public void AttackState(bool state)
    {
        if (state)
        {
            // The first damage lands 2 s after entering attack, then every 2 s until
            // AttackState(false) cancels it.
            InvokeRepeating("AttackPlayer",2,2);
        }
        else
        {
            CancelInvoke("AttackPlayer");
        }
    }
    public void AttackPlayer()
    {
        playerDataManager.SubHP();
    }

    public void EnemyCheckPosition()
    {
        // Checked by the 4 s repeating invoke from Start, not every frame.
        if (transform.position.y<-100)
        {
            Destroy(gameObject);
        }
    }
}
