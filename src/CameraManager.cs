/*
 * Drives the main camera every frame from LateUpdate, according to mCameraState. The modes are a
 * fixed parking pose, a scripted three-point fly-in when a game starts, an orbit around the player
 * turned by horizontal touch drag, and smooth following of the scene's camera anchor.
 * SetCameraState is how other managers switch modes, and choosing GameStart arms a one-time reset
 * so the fly-in restarts from its first point. The orbit and follow modes share rot, so the orbit
 * starts from the heading that follow mode last computed. Scene objects are found by name and
 * cached, except the fly-in points, which are looked up on every read.
 */
using System;
using UnityEngine;
using Framework;

public class CameraManager : MangerBase
{
    /// <summary>
    /// Read through the facade on each access, so it tracks whatever player object PlayerManager
    /// currently holds, including null.
    /// </summary>
    private GameObject target => playerManager.playerObj;

    private Transform _cameraTrans;
    private Transform _lookTrans;
    /// <summary>
    /// Cached after the first lookup; if no object named CameraPoint is active, GameObject.Find
    /// returns null and reading .transform throws.
    /// </summary>
    public Transform cameraTrans
    {
        get
        {
            if (_cameraTrans == null)
            {
                _cameraTrans = GameObject.Find("CameraPoint").transform;
            }
            return _cameraTrans;
        }
    }

    public Transform lookTrans
    {
        get
        {
            if (_lookTrans == null)
            {
                _lookTrans = GameObject.Find("EyePoint").transform;
            }
            return _lookTrans;
        }
    }

    /// <summary>
    /// Orbit radius. Zero means not yet measured, and CameraLookEnvState then sets it once from the
    /// player-to-anchor distance.
    /// </summary>
    public float distance;
    /// <summary>
    /// In radians. CameraLookTargetState fills it from the anchor's yaw, CameraLookEnvState reads
    /// it, and CameraRotate changes it.
    /// </summary>
    public float rot;//转动角度
    /// <summary>
    /// 25 degrees in radians (about 0.436); sets how far above the player the orbit sits.
    /// </summary>
    private float roll = 25*Mathf.PI/180;//水平线倾角
    public float rotSpeed = 0.2f;

    public Camera mCamera;

    public CameraState mCameraState;
    private bool isGameInit;

    private Vector3[] _initPoint;
    /// <summary>
    /// Rebuilt on every read with three GameObject.Find calls, so each indexing below repeats the
    /// lookups; only the array itself is reused.
    /// </summary>
    public Vector3[] initPoint
    {
        get 
        {
            if (_initPoint == null)
            {
                _initPoint = new Vector3[3];
            }
            _initPoint[0] = GameObject.Find("FirstPoint").transform.position;
            _initPoint[1] = GameObject.Find("SecondPoint").transform.position;
            _initPoint[2] = GameObject.Find("ThirdlyPoint").transform.position;
            return _initPoint;
        }
    }
    /// <summary>
    /// Fly-in phase flags: animState1 marks the leg toward the second point and animState2 the leg
    /// toward the third.
    /// </summary>
    private bool animState1;
    private bool animState2;

    private void Start()
    {
        mCamera = Camera.main;
    }
    public void Update()
    {
    }
    /// <summary>
    /// Runs after every Update, so the camera uses this frame's final player and anchor positions.
    /// GameStart waits while there is no player object.
    /// </summary>
    private void LateUpdate()
    {
        if (mCamera == null)
        {
           return;
        }
        switch (mCameraState)
        {
            case CameraState.Defaule:
                CameraDefaultState();
                break;
            case CameraState.GameStart:
                if (target == null)
                {
                    return;
                }
                CameraGameStartState();
                break;
            case CameraState.LookEnv:
                CameraLookEnvState();
                break;
            case CameraState.LookTarget:
                CameraLookTargetState();
                break;
        }
    }

    /// <summary>
    /// Only GameStart sets isGameInit. The first CameraGameStartState frame clears it and jumps to
    /// the first point.
    /// </summary>
    public void SetCameraState(CameraState cameraState)
    {
        if (cameraState == CameraState.GameStart)
        {
            isGameInit = true;
        }
        mCameraState = cameraState;
    }

    /// <summary>
    /// 默认相机状态
    /// </summary>
    public void CameraDefaultState()
    {
        // The parked pose is not the origin, so this condition holds every frame and the camera
        // stays pinned at (500, 100, -100) with zero rotation. Only a camera sitting exactly at
        // the origin is left alone.
        if (mCamera.transform.position != Vector3.zero)
        {
            mCamera.transform.position = new Vector3(500, 100, -100);
            mCamera.transform.eulerAngles = Vector3.zero;
        }
    }
    /// <summary>
    /// 游戏开始相机状态
    /// </summary>
    public void CameraGameStartState()
    {
        // First frame after SetCameraState(GameStart): jump to the first point and begin the first
        // leg.
        if (isGameInit)
        {
            isGameInit = false;
            mCamera.transform.position = initPoint[0];
            animState1 = true;
            animState2 = false;
        }
        if (animState1)
        {
        
            // The callback runs on the frame the camera arrives and sets animState2, so the
            // animState2 block below also runs in that same frame.
            CameraAnimator(initPoint[1], delegate
            {
                audioManager.PlaySFX("Player - Start1");
                animState1 = false;
                animState2 = true;
            });
        }
        if (animState2)
        {
            // On reaching the third point the camera switches to following. Battle is assigned
            // only when not already current, because the gameState setter reruns the whole Battle
            // setup on every assignment.
            CameraAnimator(initPoint[2], delegate
            {
                audioManager.PlaySFX("Player-Start2");
                SetCameraState(CameraState.LookTarget);
                if (gameManager.gameState != GameState.Battle)
                {
                    gameManager.gameState = GameState.Battle;
                }
            });
        }
        mCamera.transform.LookAt(lookTrans);
    }

    /// <summary>
    /// Moves at most 2.5 units per second of frame time; at 60 fps a step is about 0.042 units.
    /// done fires on every call made within 0.001 of the target, so callers must clear their own
    /// flag inside it.
    /// </summary>
    public void CameraAnimator(Vector3 targetPoint, Action done)
    {
        mCamera.transform.position = Vector3.MoveTowards(mCamera.transform.position, targetPoint, Time.deltaTime * 2.5f);
        if (Vector3.Distance(mCamera.transform.position, targetPoint) < 0.001f)
        {
            done?.Invoke();
        }
    }


    /// <summary>
    /// 环顾周围相机状态
    /// </summary>
    /// 
    public void CameraLookEnvState()
    {
        // Measured once only; later entries into orbit reuse the same radius, since nothing here
        // resets distance.
        if (distance == 0)
        {
            distance = Vector3.Distance(target.transform.position, cameraTrans.position);
        }//以玩家中心为基点，计算每次旋转相机的初始位置
        Vector3 targetPos = target.transform.position;
        // Example: distance 10 gives a horizontal radius of about 9.06 and a height of about 4.23
        // above the player.
        float tempRlat = distance * Mathf.Cos(roll);//高度H表示两者的高度(相似三角形 H/distance=cameraPos.y/tempRlat )
        float tempY = distance * Mathf.Sin(roll);
        // rot 0 puts the camera on the player's +x side, and increasing rot moves it toward +z.
        cameraPos.x = targetPos.x + tempRlat * Mathf.Cos(rot);                              //x
        cameraPos.z = targetPos.z + tempRlat * Mathf.Sin(rot);                              //z
        cameraPos.y = targetPos.y + tempY;                                                  //y
        mCamera.transform.position = cameraPos;
        mCamera.transform.LookAt(lookTrans);
        // The drag is applied after positioning, so its effect shows on the next frame.
        CameraRotate();
    }
    public Vector3 cameraPos;//相机中心
    /// <summary>
    /// 跟随玩家相机状态
    /// </summary>    
    public void CameraLookTargetState()
    {
        // Converts the anchor's yaw (degrees, clockwise from +z) to rot (radians, measured from +x
        // toward +z). Example: yaw 0 gives rot -π/2, which places an orbit started from here on
        // the player's -z side.
        rot = (-cameraTrans.eulerAngles.y - 90f) * Mathf.PI * 2f / 360f;
        // Within 0.5 units the camera snaps onto the anchor; otherwise it closes the gap at 8
        // units per second.
        if (Vector3.Distance(mCamera.transform.position, cameraTrans.position) < 0.5f)
        {
            mCamera.transform.position = cameraTrans.position;
        }
        else
        {
            mCamera.transform.position = Vector3.MoveTowards(mCamera.transform.position, cameraTrans.position, Time.deltaTime * 8f);
        }
        mCamera.transform.LookAt(lookTrans);
    }

    public void InitCameraPosition()
    {
        mCamera.transform.position = cameraTrans.position;
    }

    /// <summary>
    /// deltaXPosition is written by InputManager only while a touch is held and is never reset
    /// here, so each orbit frame keeps turning by the last drag value until it changes.
    /// </summary>
    public void CameraRotate()
    {
        float tempRot = inputManager.deltaXPosition * rotSpeed;
        rot = rot - tempRot;
    }
}


/// <summary>
/// Currently only runs the base Execute.
/// </summary>
public class GameCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        base.Execute(message);
    }
}
