/*
 * Drives the player character. It finds or spawns the Player object, then wires the model's
 * Animator, the Rigidbody and the trigger relay in Awake. In Start it builds an eight-state FSM
 * with Idle as the starting state. Update and FixedUpdate are forwarded to the current FSM state,
 * which calls back into PlayerRotate and PlayerMove. The trigger relay feeds SetCurrentCollider,
 * which stores the touched collider and announces food, water or a lost target; pickup, discard
 * and eating act on that collider. Death comes from PlayerDeath or from falling below y -100, and
 * both set GameOver.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MangerBase
{
    /// <summary>
    /// The object is cached lazily. The first read, or any read after the object is destroyed,
    /// looks for a scene object named Player and spawns Prefab/Player from Resources if none
    /// exists.
    /// </summary>
    public GameObject playerObj
    {
        get
        {

            if (null == _playerObj)
            {
                _playerObj = GameObject.Find("Player");

                if (null == _playerObj)
                {
                    _playerObj = Instantiate(Resources.Load<GameObject>(@"Prefab/Player"));
                }
            }

            return _playerObj;
        }
    }

    /// <summary>
    /// 角色FSM
    /// </summary>
    public FSMSystem playFSMSystem;

    /// <summary>
    /// 角色模型
    /// </summary>
    public GameObject characterModel;

    /// <summary>
    /// 角色动画
    /// </summary>
    public Animator mAnimator;

    /// <summary>
    /// 刚体组件
    /// </summary>
    public Rigidbody mRigidbody;

    private GameObject _playerObj;
    public Collider _currentCollider;
    public Transform defaultColliderParent;
    public bool isTakeAway;

    private Vector3 movingDirect;
    public void SetCurrentCollider(Collider value)
    {
        // While an object is carried, trigger contacts are ignored so the held collider is not
        // replaced. Colliders on layers other than Enemy and Water are still stored but announce
        // nothing.
        if (isTakeAway)
        {
            return;
        }
        if (value != null)
        {
            if (value.gameObject.layer == LayerMask.NameToLayer("Enemy"))
            {
                Debug.LogError("吃");
                facade.SendMessageCommand(GamaPanelViewNotiConst.PlayerMeetFood);
            }
            else if (value.gameObject.layer == LayerMask.NameToLayer("Water"))
            {
                facade.SendMessageCommand(GamaPanelViewNotiConst.PlayerMeetWater);
            }
        }
        else
        {
            // Every trigger exit arrives here as null, so the stored target is cleared.
            facade.SendMessageCommand(GamaPanelViewNotiConst.PlayerLostTarget);
        }
        _currentCollider = value;
    }
    /// <summary>
    /// 玩家拾取物体 
    /// </summary>
    private Transform pickupPointTrans;
    public void PlayerPickup()
    {
        // The original parent is kept so PlayerDiscard can put the object back; isTakeAway is set
        // even when nothing is targeted.
        if (_currentCollider != null)
        {
            defaultColliderParent = _currentCollider.transform.parent;
            _currentCollider.transform.SetParent(pickupPointTrans);
        }
        isTakeAway = true;
    }
    /// <summary>
    /// 丢弃
    /// </summary>
    public void PlayerDiscard()
    {
        isTakeAway = false;
        if (_currentCollider != null)
        {
            _currentCollider.transform.SetParent(defaultColliderParent);
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void Awake()
    {
        // The model must be the first child of the player object, carrying the Animator and a
        // PickupPoint child.
        characterModel = playerObj.transform.GetChild(0).gameObject;
        mAnimator = characterModel.GetComponent<Animator>();
        mRigidbody = playerObj.GetComponent<Rigidbody>();

        characterModel.AddComponent<PlayerAnimatorEvent>();
        pickupPointTrans = characterModel.transform.Find("PickupPoint");
        // The trigger relay gets this manager so that its trigger callbacks reach
        // SetCurrentCollider.
        playerObj.AddComponent<PlayerTriggerEvent>().playerManager= this;
    }
    /// <summary>
    /// 随着游戏开始而开始
    /// </summary>
    public void Start()
    {
        // The FSM exists only from Start on, so any call that reaches playFSMSystem earlier finds
        // it unset.
        InitFSMSystem();
    }

    /// <summary>
    /// 初始化角色FSM
    /// </summary>
    public void InitFSMSystem()
    {
        PlayerIdleState playerIdleState = new PlayerIdleState(PlayerStateConst.PlayerIdleState, this);
        PlayerRestState playerRestState = new PlayerRestState(PlayerStateConst.PlayerRestState, this);
        PlayerJumpState playerJumpState = new PlayerJumpState(PlayerStateConst.PlayerJumpState, this);
        PlayerAttackState playerAttackState = new PlayerAttackState(PlayerStateConst.PlayerAttackState, this);
        PlayerHitUpState playerHitUpState = new PlayerHitUpState(PlayerStateConst.PlayerHitUpState, this);
        PlayerEatingState playerEatingState = new PlayerEatingState(PlayerStateConst.PlayerEatingState, this);
        PlayerRoaringState playerRoaringState = new PlayerRoaringState(PlayerStateConst.PlayerRoaringState, this);
        PlayerDiethState playerDiethState = new PlayerDiethState(PlayerStateConst.PlayerDiethState, this);

        // The state passed to the constructor is the initial one, so the player begins in Idle.
        playFSMSystem = new FSMSystem(playerIdleState);
        playFSMSystem.AddState(playerRestState);
        playFSMSystem.AddState(playerJumpState);
        playFSMSystem.AddState(playerAttackState);
        playFSMSystem.AddState(playerHitUpState);
        playFSMSystem.AddState(playerEatingState);
        playFSMSystem.AddState(playerRoaringState);
        playFSMSystem.AddState(playerDiethState);

    }

    public void Update()
    {
        playFSMSystem.Update();

        // IsInvoking stops this from scheduling another repeat every frame. The position check
        // then runs every 8 seconds.
        if (!IsInvoking(nameof(PlayerCheckPosition)))
            InvokeRepeating(nameof(PlayerCheckPosition), 8f, 8f);
    }

    public void FixedUpdate()
    {
        playFSMSystem.FixedUpdate();
    }

    /// <summary>
    /// 玩家执行对应的动作
    /// </summary>
    /// <param name="id"></param>
    public void PerformTranslate(int id)
    {
        playFSMSystem.PerformTranslate(id);
    }

    /// <summary>
    /// 玩家进入闲置状态
    /// </summary>
    public void PlayerIdle()
    {
        PerformTranslate(PlayerStateConst.PlayerIdleState);
    }
    /// <summary>
    /// 玩家交互以后状态
    /// </summary>
    public void PlayerRest()
    {
        PerformTranslate(PlayerStateConst.PlayerRestState);
    }

    /// <summary>
    /// 玩家进入跳跃状态
    /// </summary>
    public void PlayerJump()
    {
        // Jump and attack start only from Idle, so they cannot interrupt another action.
        if (playFSMSystem.currentState.ID != PlayerStateConst.PlayerIdleState)
            return;

        PerformTranslate(PlayerStateConst.PlayerJumpState);
    }

    public List<EnemyManager> seekEnemyList = new List<EnemyManager>();
    /// <summary>
    /// 玩家进入攻击状态
    /// </summary>
    public void PlayerAttack()
    {
        if (playFSMSystem.currentState.ID != PlayerStateConst.PlayerIdleState)
            return;

        PerformTranslate(PlayerStateConst.PlayerAttackState);

        // Every non-null enemy in seekEnemyList takes GetDamage, which is 20 with default stats.
        for (int i = 0;  i < seekEnemyList.Count; i++)
        {
            if (seekEnemyList[i] != null)
            {
                seekEnemyList[i].EnemyHitUp(playerDataManager.GetDamage());
            }
        }
    }

    /// <summary>
    /// 玩家进入被攻击状态
    /// </summary>
    public void PlayerHitUp()
    {
        PerformTranslate(PlayerStateConst.PlayerHitUpState);
    }
    /// <summary>
    /// 玩家进入与目标交互状态
    /// </summary>
    public void PlayerEating()
    {
        PerformTranslate(PlayerStateConst.PlayerEatingState);
    }

    /// <summary>
    /// 玩家进入狩猎状态
    /// </summary>
    public void PlayerRoaring()
    {
        PerformTranslate(PlayerStateConst.PlayerRoaringState);
    }

    /// <summary>
    /// 玩家进入死亡状态
    /// </summary>
    public void PlayerDeath()
    {
        // Stat drains call this every tick once a gauge hits 0, and this guard makes each call
        // after the first do nothing.
        if (PlayerIsDeath())
        {
            return;
        }

        PerformTranslate(PlayerStateConst.PlayerDiethState);
        gameManager.gameState = GameState.GameOver;
        UIAdPanelScirpt.Instance.deathflag = true;
    }

    /// <summary>
    /// 角色转向
    /// </summary>
    /// <param name="rotateSpeed"></param>
    public void PlayerRotate(float rotateSpeed = 80f)
    {
        // Turning about the Y axis happens only for input magnitude above 0.1; a full horizontal
        // input at speed 80 turns 80 degrees per second.
        if (inputManager.targetMagnitude > 0.1f)
        {
            characterModel.transform.Rotate(0, inputManager.horizontalValue * rotateSpeed * Time.deltaTime, 0);
        }
    }

    /// <summary>
    /// 角色行走
    /// </summary>
    /// <param name="walkSpeed"></param>
    public void PlayerMove(float walkSpeed = 8.0f)
    {
        // Speed applies along the model's facing only while forward or back is held; with
        // verticalValue 1 and speed 8 the player moves 8 units per second. The current vertical
        // velocity is kept, so gravity and jumps are not overwritten.
        movingDirect = inputManager.verticalValue * characterModel.transform.forward * walkSpeed * (inputManager.isForward || inputManager.isBack ? 1 : 0);
        mRigidbody.velocity = new Vector3(movingDirect.x, mRigidbody.velocity.y, movingDirect.z);
    }

    public void PlayerEatDone()
    {
        audioManager.PlaySFX("Food-Eaten-Completely");
        PlayerIdle();
        // Only an uncarried target on the Enemy layer is consumed: it is destroyed and Thirsty is
        // refilled to its maximum.
        if (!isTakeAway)
        {
            if (_currentCollider != null)
            {
                if (_currentCollider.gameObject.layer == LayerMask.NameToLayer("Enemy"))
                {
                    Destroy(_currentCollider.gameObject);
                    playerDataManager.AddThirsty();
                }
            }

        }
    }

    public void PlayerCheckPosition()
    {
        // Falling below y -100 ends the game without entering the death state.
        if (playerObj.transform.position.y < -100)
        {
            gameManager.gameState = GameState.GameOver;
            UIAdPanelScirpt.Instance.deathflag = true;
        }
    }

    /// <summary>
    /// 验证玩家是否死亡
    /// </summary>
    /// <returns></returns>
    public bool PlayerIsDeath()
    {
        if (playFSMSystem.currentState.ID == PlayerStateConst.PlayerDiethState)
            return true;
        else
            return false;
    }

}
