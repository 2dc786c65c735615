/*
 * Base behaviour for a NavMesh-driven enemy whose single RoleState picks both the animation it
 * plays and the AI handler it runs. Animation names are registered with AddAnimName and merged by
 * AnimAddOk, and StartRole loads the patrol and hide points and a first random destination.
 * UpdateRole is the per-frame step, since this class's own Update does nothing: it plays the
 * state's animation, which also sets the agent's speed from the animation name, and then runs the
 * state's virtual AI method. ChangeRoleState clears the current animation so that a new one is
 * drawn for the new state. The player transforms and tags are static and shared by every role.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each value selects an animation list in PlayAnim and a handler in PlayAi. Hited, Die and None
/// have no AI handler, and None plays no animation.
/// </summary>
public enum RoleState
{
    Idle,
    Hide,
    RandomWalk,
    ReadyFight,
    Fighting,
    FindingPlayer,
    FindingDestroyObj,
    Reload,
    Die,
    Hited,
    FindingEggObj,
    FightingDestroyObj,
    FightingEggObj,
    None,
}

/// <summary>
/// Animation categories for AddAnimName, one per raw list. The walk, run and shoot names are only
/// played after AnimAddOk merges them into the combined lists.
/// </summary>
public enum RoleAnim
{
    IdleAnim,
    WalkAnim,
    RunAnim,
    WalkShootAnim,
    RunShootAnim,
    ShootAnim,
    ReloadAnim,
    DieAnim,
    HitedAnim,
}

public class RoleImp : MonoBehaviour
{
    /// <summary>
    /// PlayAnim calls this with the current animation name on every frame that the state's list is
    /// non-empty. There is no null check, so it must be assigned before UpdateRole runs.
    /// </summary>
    public CallbackNoRet<string> callback;
    /// <summary>
    /// Fetched in StartRole. PlayAnim either sets its speed from the animation name or stops it.
    /// </summary>
    protected NavMeshAgent man = null;

    public RoleState roleState = RoleState.Idle;
    /// <summary>
    /// Only ChangeRoleState records the previous state here; SetRoleState leaves it unchanged.
    /// </summary>
    protected RoleState preRoleState = RoleState.Idle;

    public System.Collections.ArrayList idleAnimArrayList = new System.Collections.ArrayList();
    protected System.Collections.ArrayList walkAnimArrayList = new System.Collections.ArrayList();
    protected System.Collections.ArrayList runAnimArrayList = new System.Collections.ArrayList();
    protected System.Collections.ArrayList walkShootAnimArrayList = new System.Collections.ArrayList();
    protected System.Collections.ArrayList runShootAnimArrayList = new System.Collections.ArrayList();
    protected System.Collections.ArrayList shootAnimArrayList = new System.Collections.ArrayList();
    protected System.Collections.ArrayList reloadAnimArrayList = new System.Collections.ArrayList();
    protected System.Collections.ArrayList dieAnimArrayList = new System.Collections.ArrayList();

    /// <summary>
    /// AnimAddOk fills this with the walk names and then the run names. Hide, RandomWalk and every
    /// Finding state play from it.
    /// </summary>
    protected System.Collections.ArrayList walkRunAnimArrayList = new System.Collections.ArrayList();
    /// <summary>
    /// AnimAddOk fills this with the walk-shoot, run-shoot and shoot names. Every Fighting state
    /// plays from it, so a fighter may move or stand while shooting.
    /// </summary>
    protected System.Collections.ArrayList walkRunStopShootAnimArrayList = new System.Collections.ArrayList();

    protected System.Collections.ArrayList hitedAnimArrayList = new System.Collections.ArrayList();

    private string prePlayAnimName = string.Empty;

    /// <summary>
    /// Name of the animation being played. When it is null or empty, PlayAnim draws a random one
    /// from the state's list; ChangeRoleState and ResetAnim clear it.
    /// </summary>
    public string curAnim = null;

    /// <summary>
    /// PlayAnim applies these agent speeds to names that start with walk or run.
    /// </summary>
    protected float walkSpeed = 1.7f;
    protected float runSpeed = 4f;
    /// <summary>
    /// Static, so every role shares them. UpdateRole looks them up by tag only while they are
    /// unset.
    /// </summary>
    public static Transform playerObj = null;
    public static Transform towardPlayer = null;
    protected Vector3 destination = Vector3.zero;
    protected float attackTimeInterval = 0.1f;
    protected float attackforce = 1f;
    protected float beginAttackTime = 0;
    public float roleAi = 0;

    protected float TIMELONG = 5.5f;
    public float hitPlayRandom = 1;
    /// <summary>
    /// False while the current animation name starts with run or walk. PlayReloadAi moves the agent
    /// only in that case.
    /// </summary>
    protected bool bStatic = true;
    protected float starTime;
    

    protected float blood = 100;
    protected float fullBlood = 100;
    protected float defense = 0.1f;

    /// <summary>
    /// Distance on the ground plane (Y ignored) below which a target or destination counts as
    /// reached.
    /// </summary>
    protected float REACHTARGETDISTANCE = 1.5f;
    protected float findingPlayerCount = 0;
    /// <summary>
    /// Counts the ApplyDamage calls received while the role is not dead. RoleDIe turns this count
    /// into coins.
    /// </summary>
    protected int hitedCount = 0;

    /// <summary>
    /// GetComponentsInChildren&lt;Transform&gt; also returns the container's own Transform at index
    /// 0. RandomDestination skips it by drawing indices from 1.
    /// </summary>
    protected Transform[] rolePoints;
    protected Transform[] hidePoints;

    /// <summary>
    /// Layers that block the sight line in NoObstacle.
    /// </summary>
    public LayerMask layerMask;
    /// <summary>
    /// Start point of the NoObstacle sight line. It must be assigned before CanSeeTarget is used.
    /// </summary>
    public Transform headObj;

    /// <summary>
    /// Static tags that UpdateRole uses to find playerObj and towardPlayer. They must be set before
    /// the first UpdateRole while those transforms are still null.
    /// </summary>
    private static string playerTag = null;
    protected static string towardTag = null;

    private Callback<int> rewardCoinsCB;

    // Use this for initialization
    void Start()
    {
        StartRole();
        Debug.Log("RoleImpStart");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The point arrays are looked up only when still null, so they can be preset. Otherwise they
    /// come from the tagged container's child named Map plus the current map index; for index 2
    /// that is Map2/FreePoint and Map2/HidePoint. The agent is then fetched and a first destination
    /// chosen, but that destination is not sent to the agent here.
    /// </summary>
    protected void StartRole()
    {
        if (rolePoints == null)
        {
            GameObject generateG = GameObject.FindGameObjectWithTag("GenerateGangstersPoints");
            rolePoints = generateG.transform.FindChild("Map" + GameR.mapManager.GetCurMapIndex()).FindChild("FreePoint").GetComponentsInChildren<Transform>();
        }
        if (hidePoints == null)
        {
            GameObject generateG = GameObject.FindGameObjectWithTag("GenerateGangstersPoints");
            hidePoints = generateG.transform.FindChild("Map" + GameR.mapManager.GetCurMapIndex()).FindChild("HidePoint").GetComponentsInChildren<Transform>();
        }
        Debug.Log(hidePoints.Length);
        Debug.Log(rolePoints.Length);
        man = GetComponent<NavMeshAgent>();
        RandomDestination();
    }

    /// <summary>
    /// Targets are resolved first because the AI handlers use them. PlayAnim runs before PlayAi so
    /// that speed and bStatic already match this frame's animation when the AI moves the agent.
    /// </summary>
    protected void UpdateRole()
    {
        if (!playerObj)
        {
            playerObj = GameObject.FindGameObjectWithTag(playerTag).transform;
        }
        if (!towardPlayer)
        {
            towardPlayer = GameObject.FindGameObjectWithTag(towardTag).transform;
        }
        PlayAnim();
        PlayAi();
    }


    /// <summary>
    /// Routes to the virtual handler for the current state.
    /// </summary>
    private void PlayAi()
    {
        switch (roleState)
        {
            case RoleState.Idle:
                PlayIdleAi();
                break;
            case RoleState.Hide:
                PlayHideAi();
                break;
            case RoleState.RandomWalk:
                PlayRandomWalkAi();
                break;
            case RoleState.ReadyFight:
                PlayReadyFightAi();
                break;
            case RoleState.Fighting:
                PlayFightingAi();
                break;
            case RoleState.FindingPlayer:
                PlayFindingPlayerAi();
                break;
            case RoleState.Reload:
                PlayReloadAi();
                break;
            case RoleState.FightingDestroyObj:
                PlayFightingDestroyAi();
                break;
            case RoleState.FightingEggObj:
                PlayFightingEggAi();
                break;
            case RoleState.FindingDestroyObj:
                PlayFindingDestroyAi();
                break;
            case RoleState.FindingEggObj:
                PlayFindingEggAi();
                break;
            // No AI runs while hit; PlayAnim decides when Hited ends.
            case RoleState.Hited:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// In this class these virtual handlers only log their name; PlayReloadAi is the exception.
    /// </summary>
    protected virtual void PlayFightingDestroyAi()
    {
        Debug.Log("PlayFightingDestroyAi");
    }
    protected virtual void PlayFightingEggAi()
    {
        Debug.Log("PlayFightingEggAi");
    }
    protected virtual void PlayFindingDestroyAi()
    {
        Debug.Log("PlayFindingDestroyAi");
    }
    protected virtual void PlayFindingEggAi()
    {
        Debug.Log("PlayFindingEggAi");
    }
    protected virtual void PlayIdleAi()
    {
        Debug.Log("PlayIdleAi");
    }
    protected virtual void PlayHideAi()
    {
        Debug.Log("PlayHideAi");
    }
    protected virtual void PlayFightingAi()
    {
        Debug.Log("PlayFightingAi");
    }
    protected virtual void PlayReadyFightAi()
    {
        Debug.Log("PlayReadyFightAi");
    }
    protected virtual void PlayRandomWalkAi()
    {
        Debug.Log("PlayRandomWalkAi");
    }
    protected virtual void PlayFindingPlayerAi()
    {
        Debug.Log("PlayFindingPlayerAi");
    }
    /// <summary>
    /// While reloading with a walk or run animation, the agent keeps heading for destination. Once
    /// it is within REACHTARGETDISTANCE of the agent's own destination, a new random point is
    /// chosen, and the next call sends it. With a standing reload animation, bStatic is true and
    /// the role stays put.
    /// </summary>
    protected virtual void PlayReloadAi()
    {
        if (!bStatic)
        {
            man.SetDestination(destination);
            if (Distance2Pos(transform.position, man.destination) <= REACHTARGETDISTANCE)
            {
                RandomDestination();
            }
        }
    }



    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayAnim()
    {
        // Several states share a list. Movement states use the walk/run names, every Fighting
        // state uses the combined shoot list, and ReadyFight reuses the idle names.
        switch (roleState)
        {
            case RoleState.Idle:
                PlayAnim(idleAnimArrayList);
                break;
            case RoleState.Hide:
                PlayAnim(walkRunAnimArrayList);
                break;
            case RoleState.RandomWalk:
                PlayAnim(walkRunAnimArrayList);
                break;
            case RoleState.ReadyFight:
                PlayAnim(idleAnimArrayList);
                break;
            case RoleState.Fighting:
                PlayAnim(walkRunStopShootAnimArrayList);
                break;
            case RoleState.FightingDestroyObj:
                PlayAnim(walkRunStopShootAnimArrayList);
                break;
            case RoleState.FightingEggObj:
                PlayAnim(walkRunStopShootAnimArrayList);
                break;
            case RoleState.FindingPlayer:
                PlayAnim(walkRunAnimArrayList);
                break;
            case RoleState.FindingDestroyObj:
                PlayAnim(walkRunAnimArrayList);
                break;
            case RoleState.FindingEggObj:
                PlayAnim(walkRunAnimArrayList);
                break;
            case RoleState.Reload:
                PlayAnim(reloadAnimArrayList);
                break;
            case RoleState.Die:
                PlayAnim(dieAnimArrayList);
                break;
            case RoleState.Hited:
                PlayAnim(hitedAnimArrayList);
                // With no hit animation registered, Hited ends at once by switching to
                // FindingPlayer. Otherwise the role stays Hited until something calls
                // ChangeRoleState.
                if (hitedAnimArrayList.Count == 0)
                {
                    ChangeRoleState(RoleState.FindingPlayer);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called every frame. A name is drawn only when curAnim is empty, so the same name is reported
    /// until the state changes or ResetAnim runs. A name beginning with run gets runSpeed (4 by
    /// default) and one beginning with walk gets walkSpeed (1.7). Any other name stops the agent
    /// and sets bStatic. The prefix test is case-sensitive, so names beginning Run or Walk count as
    /// standing.
    /// </summary>
    private void PlayAnim(System.Collections.ArrayList animList)
    {
        // An empty list plays nothing: curAnim, the agent's speed and the callback are all left
        // untouched.
        if (animList.Count <= 0) return;
        if (curAnim == null || curAnim.Length == 0)
        {
            // The int overload of Random.Range excludes its maximum, so any index from 0 to
            // Count-1 can be drawn.
            curAnim = (string)animList[Random.Range(0, animList.Count)];
        }

        prePlayAnimName = curAnim;
        //播放动画
        if (curAnim.StartsWith("run"))
        {
            if (man != null)
            {
                man.speed = runSpeed;
            }
            bStatic = false;
        }
        else if (curAnim.StartsWith("walk"))
        {
            if (man != null)
            {
                man.speed = walkSpeed;
            }
            bStatic = false;
        }
        else
        {
            if (man != null)
            {
                man.Stop();
            }
            bStatic = true;
        }
        callback(curAnim);
    }

    //重置动画
    public void ResetAnim()
    {
        // Forces a fresh random pick from the same state's list on the next frame.
        curAnim = null;
    }
    //设置动画
    public void SetAnim(string anim)
    {
        // The name need not be in any list. Its prefix still sets the speed, and it stays in place
        // until curAnim is cleared.
        curAnim = anim;
    }
    //设置状态
    public void SetRoleState(RoleState rs)
    {
        // Unlike ChangeRoleState, this keeps curAnim and preRoleState, so the old animation
        // continues in the new state.
        roleState = rs;
    }
    //设置移动速度
    public void SetMoveSpeed(Vector3 pos, float ms)
    {
        // PlayAnim resets the speed every frame while a walk or run animation plays, so this speed
        // lasts only until the next PlayAnim.
        man.speed = ms;
        man.SetDestination(pos);
    }

    //停止
    public void Stop()
    {
        man.Stop();
    }

    //添加动画
    public void AddAnimName(RoleAnim ra, string animName)
    {
        // Duplicates are kept, so adding a name twice doubles its chance of being drawn.
        switch (ra)
        {
            case RoleAnim.IdleAnim:
                idleAnimArrayList.Add(animName);
                break;
            case RoleAnim.WalkAnim:
                walkAnimArrayList.Add(animName);
                break;
            case RoleAnim.RunAnim:
                runAnimArrayList.Add(animName);
                break;
            case RoleAnim.WalkShootAnim:
                walkShootAnimArrayList.Add(animName);
                break;
            case RoleAnim.RunShootAnim:
                runShootAnimArrayList.Add(animName);
                break;
            case RoleAnim.ShootAnim:
                shootAnimArrayList.Add(animName);
                break;
            case RoleAnim.ReloadAnim:
                reloadAnimArrayList.Add(animName);
                break;
            case RoleAnim.DieAnim:
                dieAnimArrayList.Add(animName);
                break;
            case RoleAnim.HitedAnim:
                hitedAnimArrayList.Add(animName);
                break;
        }

    }

    /// <summary>
    /// Call this once, after every AddAnimName. It appends copies into the combined lists, so a
    /// second call duplicates the entries. Walk, run or shoot names added afterwards are never
    /// played.
    /// </summary>
    public void AnimAddOk()
    {
        for (int i = 0; i < walkAnimArrayList.Count; i++)
        {
            walkRunAnimArrayList.Add(walkAnimArrayList[i]);
        }
        for (int i = 0; i < runAnimArrayList.Count; i++)
        {
            walkRunAnimArrayList.Add(runAnimArrayList[i]);
        }

        for (int i = 0; i < walkShootAnimArrayList.Count; i++)
        {
            walkRunStopShootAnimArrayList.Add(walkShootAnimArrayList[i]);
        }
        for (int i = 0; i < runShootAnimArrayList.Count; i++)
        {
            walkRunStopShootAnimArrayList.Add(runShootAnimArrayList[i]);
        }
        for (int i = 0; i < shootAnimArrayList.Count; i++)
        {
            walkRunStopShootAnimArrayList.Add(shootAnimArrayList[i]);
        }

    }

    //是否看到目标
    protected bool NoObstacle()
    {
        // Returns false when towardPlayer is unset. Otherwise the line from headObj to
        // towardPlayer counts as blocked if it hits any collider on layerMask. Only towardPlayer
        // is tested, whatever target the caller has in mind.
        if (!towardPlayer)
        {
            return false;
        }
        Vector3 targetPos = towardPlayer.position;
        RaycastHit hit;
        if (Physics.Linecast(headObj.position, targetPos, out hit, layerMask)) //returns true if hits
        {
            return false;
        }
        return true;
    }
    //是否面向目标
    public bool CanSeeTarget(Transform target)
    {
        if (!target)
        {
            return false;
        }
        // Needs a clear line to towardPlayer and the given target in front of the role. In front
        // means the dot product of forward and the offset is positive, which is within 90 degrees
        // either side. For a role facing +Z, an offset of (1,0,1) gives 1 (seen) and (0,0,-2)
        // gives -2 (not seen).
        if (NoObstacle())
        {
            Vector3 w = transform.TransformDirection(Vector3.forward);
            Vector3 v = target.position - transform.position;
            float D = Vector3.Dot(w, v);
            if (D > 0)
            {
                return true;
            }
        }
        return false;
    }
    //是否靠近目标
    public bool NearTarget(Transform target)
    {
        if (!target)
        {
            return false;
        }
        // True only when strictly closer than REACHTARGETDISTANCE on the ground plane.
        if (Distance2Pos(transform.position, target.position) < REACHTARGETDISTANCE)
        {
            return true;
        }
        return false;
    }
    //是否靠近目标
    public bool NearTarget(Transform target, float distance)
    {
        if (!target)
        {
            return false;
        }
        // Same test as above, but with the caller's distance as the threshold.
        if (Distance2Pos(transform.position, target.position) < distance)
        {
            return true;
        }
        return false;
    }
    //是否到目的地
    public bool NearDestination()
    {
        // Compares against the stored destination field, not the agent's destination.
        if (Distance2Pos(transform.position, destination) < REACHTARGETDISTANCE)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Each call turns the role a fraction Time.deltaTime*5 of the way toward the target, about 8%
    /// per call at 60 fps. It returns true once this call's yaw change is within 0.1 degrees. The
    /// 359.9 bound covers Euler wraparound: a step from 359.95 to 0.02 gives a difference of
    /// 359.93, which still counts as aligned.
    /// </summary>
    public bool TowardTarget(Transform target)
    {
        if (!target)
        {
            return false;
        }
        Quaternion lookDir = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
        Vector3 vec1 = transform.rotation.eulerAngles;
        transform.rotation = Quaternion.Slerp(transform.rotation, lookDir, Time.deltaTime * 5f);

        Vector3 vec2 = transform.rotation.eulerAngles;
        vec1 = vec1 - vec2;
        if (Mathf.Abs(vec1.y) > 0.1f && Mathf.Abs(vec1.y) < 359.9f)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Vector3 is a struct, so flattening Y here does not change the caller's vectors. For example,
    /// (0,5,0) and (3,0,4) come out 5 apart.
    /// </summary>
    protected float Distance2Pos(Vector3 pos1, Vector3 pos2)
    {
        pos1.y = pos2.y = 0;
        return Vector3.Distance(pos1, pos2);
    }

    /// <summary>
    /// Clearing curAnim makes PlayAnim draw a new animation for the new state on the next frame.
    /// This happens even when rs equals the current state.
    /// </summary>
    public virtual void ChangeRoleState(RoleState rs)
    {
        preRoleState = roleState;
        roleState = rs;
        curAnim = null;
    }

    /// <summary>
    /// Random.Range(0,10) gives 0 to 9, so 0 to 4 (half the draws) pick a hide point and the rest
    /// pick a free point. The index starts at 1 to skip the container Transform, so each array
    /// needs at least one child.
    /// </summary>
    protected void RandomDestination()
    {
        if (Random.Range(0, 10) < 5)
        {
            destination = hidePoints[Random.Range(1, hidePoints.Length)].transform.position;
        }
        else
        {
            destination = rolePoints[Random.Range(1, rolePoints.Length)].transform.position;
        }
    }

    /// <summary>
    /// Writes the static field shared by all roles, so this retargets every role at once.
    /// </summary>
    public void SetPlayerObj(Transform pobj)
    {
        playerObj = pobj;
    }

    public void SetTowardPlayer(Transform tobj)
    {
        towardPlayer = tobj;
    }

    public void SetWalkSpeed(float ws)
    {
        walkSpeed = ws;
    }
    public void SetRunSpeed(float rs)
    {
        runSpeed = rs;
    }
    public void SetDestination(Vector3 dvec)
    {
        destination = dvec;
    }
    public void SetAttackTimeInterval(float att)
    {
        attackTimeInterval = att;
    }
    public void SetAttackforce(float af)
    {
        attackforce = af;
    }
    public void SetRoleAi(float ra)
    {
        roleAi = ra;
    }
    /// <summary>
    /// Static: one tag serves every role.
    /// </summary>
    public void SetPlayerTag(string ptag)
    {
        playerTag = ptag;
    }
    public void SetTowardTag(string ttag)
    {
        towardTag = ttag;
    }
    public void SetHitPlayRandom(float hpr)
    {
        hitPlayRandom = hpr;
    }
    public void SetReachTargetDistance(float rtd)
    {
        // Changes the reach threshold used by NearTarget, NearDestination and PlayReloadAi.
        REACHTARGETDISTANCE = rtd;
    }

    public float GetDefense()
    {
        return defense;
    }
    public void SetDefense(float df)
    {
        defense = df;
    }

    /// <summary>
    /// Hits on a dead role are ignored. Otherwise the count grows and Killed decides the outcome;
    /// the base Killed is empty. Blood and defense are not touched here.
    /// </summary>
    public void ApplyDamage(bool bHitHead)
    {
        if (roleState != RoleState.Die)
        {
            hitedCount++;
            Killed(bHitHead);
        }
    }

    protected virtual void Killed(bool bHitHead)
    {
    }

    /// <summary>
    /// Adds coins computed from the hit count to the shared GameManagerR.rewardCoins total. Nothing
    /// records that it has run, so each call adds again.
    /// </summary>
    protected void RoleDIe()
    {
        GameManagerR.rewardCoins += NumericalZombieModeManager.rewardCoins(hitedCount);
    }

    public void SetBlood(float blood)
    {
        this.blood = blood;
    }
    public void SetFullBlood(float fblood)
    {
        this.fullBlood = fblood;
    }
}
