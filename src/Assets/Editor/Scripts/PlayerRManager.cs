/*
 * Drives the local player during gameplay: it picks and spawns the standing spot, turns the fire
 * button into shots, reloads and grenade throws, toggles the sniper scope, applies incoming damage
 * and maps playerState to animation and camera distance each frame. Start wires the animator
 * wrapper, managers and muzzle effect, and InitPlayer must then find the nav agent, arms and
 * current weapon before Update reaches the RUN branch or shooting. Firing flows shoot, then
 * ReloadGun, then doShoot, and the enableShoot flag, shared with EnableShoot and DoTmpNoSight,
 * gates every shot. Several fields are static, so they are shared by every instance.
 */
using UnityEngine;
using System.Collections;

public class PlayerRManager : MonoBehaviour
{

	private float stepD = 0.04f;

	private WeaponManagerR weaponManager;

	private EffectsManagerR effectsManager;

	private ArmR arm;

	
	private float normalMoveSpeed = 6f;
	
	private float squatMoveSpeed = 2.5f;
	
	public GameObject gunObject;

	private NavMeshAgent navMesh;
	
	private float ccHeight;
	
	private bool enableShoot;
	
	private bool bDraw;
	
	private bool bReload;
	
	private WeaponR weapon;
	
	private bool bSwitchW;
	
	private bool bSquat;
	
	private float beginShootTime;
	
	public Transform shootPos;
	
	public LayerMask layerMask;
	
	private float moveArmDistance;
	
	private ParticleSystem fireEffect;
	
	private MainPlayerSniperLocomotion mainPlayerLocomotion;

	public  GunSoundController gunSoundController;

	public static PlayerRManager playerRManager;

	public static PlayerR player = null;
	
	public static bool bSight = false;
	
	public static bool bTmpSight = false;
	
	static GameObject armObj = null;
	
	static UIPanel sightObject = null;
	
	public static Transform[] playerMovePoints = null;

	/// <summary>
	/// Backing store for playerState; writing it directly bypasses the setter's guard.
	/// </summary>
	public PlayerState playerStateTmp = PlayerState.IDLE;

	public PlayerState playerState
	{
		get
		{
			return playerStateTmp;
		}

		set
		{
			// Writes are dropped while the current state is RELOAD, RUNRELOAD or DIE, so input
			// cannot interrupt a reload or death; EnableShoot leaves RELOAD by writing
			// playerStateTmp directly.
			if (playerStateTmp != PlayerState.RELOAD && playerStateTmp != PlayerState.RUNRELOAD) {

				if(playerStateTmp != PlayerState.DIE){
					playerStateTmp = value;
				}
			}
		}
	}

	public static bool bStandTop = false;

	public static int[,] downPoints = new int[2,1]{ { 1 }, { 1 } }; // x,z

	public static int[,] topPoints = new int[2,1]{ { 1 }, { 1 } }; // x,z



	// Use this for initialization
	void Start ()
	{
		// Publishes this instance for static callers; ApplyDamage's death path goes through it.
		playerRManager = this;

		// 动画组件
		mainPlayerLocomotion = new MainPlayerSniperLocomotion (gunObject.GetComponent<Animator>(), this);
		// 武器管理器
		weaponManager = GameR.weaponManager;

		effectsManager = GamePlayR.effectsManager;

		arm = GamePlayR.arm;

		Debug.Log ("cur select gun:" + GetPlayer().curSelectedGun);
		
		// The muzzle flash is cloned once, parented to shootPos so it follows the barrel, and
		// stopped so it only plays when doShoot starts it.
		GameObject go = Object.Instantiate(GamePlayR.gameRes.fireEffect.gameObject) as GameObject;
		
		fireEffect = go.GetComponent<ParticleSystem>();
		
		fireEffect.transform.rotation = shootPos.rotation;
		
		fireEffect.transform.position = shootPos.position;
		
		fireEffect.transform.parent = shootPos;
		
		fireEffect.Stop();
		

	}

	/// <summary>
	/// 设置玩家的站位
	/// </summary>
	public static void SetPlayerMovePoints()
	{

		// 2分之1的概率
		int rdStand = UnityEngine.Random.Range (0, 10);

		// Random.Range(0, 10) yields 0 to 9, so values 0 to 4 give an even chance of standing on
		// top.
		if (rdStand < 5) {
			bStandTop = true;
		} else {
			bStandTop = false;
		}

		GameObject goPlayerPostion = GameObject.FindGameObjectWithTag ("GenerateGangstersPoints");

		Transform playermovePosTop = goPlayerPostion.transform.FindChild ("Map" + GameR.mapManager.GetCurMapIndex ()).FindChild ("PlayerMovePosTop");

		// 如果这一关全是boss 玩家站到下面
		int enemyCountUnBoss = NumericalZombieModeManager.getEnemyCountUnBoss (BFAndZombieModeManager.curSelectLevel);

		int enemyCountGangster = NumericalZombieModeManager.getEnemyCountGangster (BFAndZombieModeManager.curSelectLevel);

		// A level with non-boss enemies but no gangsters uses the zombie ground points and never
		// stands on top.
		if (enemyCountUnBoss > 0 && enemyCountGangster == 0) {

			Transform parentGO = goPlayerPostion.transform.FindChild("Map"+GameR.mapManager.GetCurMapIndex()).FindChild("PlayerZombieDown");
			
			// GetComponentsInChildren includes the parent's own Transform at index 0, so real
			// points start at index 1.
			playerMovePoints = parentGO.GetComponentsInChildren<Transform> (); // 得到所有点
			
			bStandTop = false;

		} else {

			// Any non-boss enemies also force the lower position, and the top is used only when
			// the PlayerMovePosTop container exists.
			if(enemyCountUnBoss > 0){

				bStandTop = false;
				
			}

			if (bStandTop && playermovePosTop!= null) {

				// 站上面
				if (playermovePosTop.GetChildCount () <= 1) {					

					playerMovePoints = playermovePosTop.FindChild ("PlayerMovePos1").GetComponentsInChildren<Transform> ();

				} else {
					// The int Random.Range upper bound is exclusive, so with three children this
					// picks one of PlayerMovePos1 to PlayerMovePos3.
					playerMovePoints = playermovePosTop.FindChild ("PlayerMovePos"+UnityEngine.Random.Range (1, playermovePosTop.GetChildCount ()+1)).GetComponentsInChildren<Transform> ();	
				}

				bStandTop = true;

			} else {

				Transform playermovePosDown = goPlayerPostion.transform.FindChild ("Map" + GameR.mapManager.GetCurMapIndex ()).FindChild ("PlayerMovePosDown");

				if (playermovePosDown.GetChildCount () <= 1) {					
					
					playerMovePoints = playermovePosDown.FindChild ("PlayerMovePos1").GetComponentsInChildren<Transform> ();
					
				} else {
					playerMovePoints = playermovePosDown.FindChild ("PlayerMovePos"+UnityEngine.Random.Range (1, playermovePosDown.GetChildCount ()+1)).GetComponentsInChildren<Transform> ();	
				}

				bStandTop = false;

			}
		
		}		

		Transform movePoint = null;

		// Two entries means the parent plus one point, so there is nowhere to move and the
		// left/right buttons are hidden; ToLeft and ToRight use the same length check.
		if (playerMovePoints.Length <= 2) {

			// 第0个坐标是父节点，第一个是中间的坐标
			movePoint = playerMovePoints[1];

			PlayUI.playUIScript.ShowLeftRightMoveUI(false);

		} else {
			// Index 0 is skipped so the player never spawns on the container itself.
			movePoint = playerMovePoints[Random.Range(1, playerMovePoints.Length)]; // 玩家坐标，随机的七个点之一，边界
			
			PlayUI.playUIScript.ShowLeftRightMoveUI(true);
			
		}
		
		Object.Instantiate(GamePlayR.gameRes.playerObj, movePoint.position, movePoint.rotation); // 实例化玩家对象
		
	}
	
	// Update is called once per frame
	void Update() {
		// 更新动画
		UpdateAnim ();

		// Animation keeps updating outside GAMEPLAY, while input, jumping and the heartbeat only
		// run during play.
		if(GameR.gameState != GameState.GAMEPLAY)
			return;

		if (bJump) {
			DoJump();
		}

		// Holding fire calls shoot every frame; the weapon's shootingInterval inside shoot limits
		// the real rate.
		if (FireBtnClick.bPressedFireBtn && playerState != PlayerState.RUN && playerState != PlayerState.DIE) { // 开火

			shoot();
			PlayUI.playUIScript.updatePlayData();
			
		}

		if (player.blood <= 50) {
			GamePlayR.gameSoundResPlay.PlayHeartBeat();
		}
	}

	/// <summary>
	/// 更新动画
	/// </summary>
	public void UpdateAnim()
	{
		switch (playerState) {

		// 站立
		case PlayerState.IDLE:

			// The value passed is the camera pitch offset, e.g. camXAngle 25 gives (25 - 15) *
			// 0.03 = 0.3.
			mainPlayerLocomotion.DoIdle ((MoveR.camXAngle - 15f) * 0.03f);

			ARPGFollowCameraController.arpgfcc.CameraNear();
			break;

		case PlayerState.SHOOT:

			// Sniper guns stay in SHOOT with bShoot set, and the shot pose is skipped while
			// scoped; other guns play one shot pose and fall back to IDLE.
			if(bShoot) {

				bool bJuji = GameR.weaponManager.isJuji(player.curSelectedGun);

				if(bSight == false){
					
					mainPlayerLocomotion.DoShoot ((MoveR.camXAngle - 15f) * 0.03f, bJuji);

				}

				if(bJuji){
					bShoot = true;
					
				}else{
					
					playerState = PlayerState.IDLE;
					bShoot = false;
					
				}

			}

			ARPGFollowCameraController.arpgfcc.CameraNear();
			break;

		// 奔跑过程中
		case PlayerState.RUN:

			mainPlayerLocomotion.DoRun();

			ARPGFollowCameraController.arpgfcc.CameraFar();
			
			// Arrival uses a 0.11 distance threshold; the agent is stopped and then turned toward
			// targetTran over several frames.
			if (ToolsR.Distance2Pos (navMesh.transform.position, navMesh.destination) < 0.11f) {				
				navMesh.Stop();			
				
				Vector3 rot = navMesh.transform.rotation.eulerAngles;
				
				navMesh.transform.rotation = Quaternion.Slerp(navMesh.transform.rotation, targetTran.rotation, Time.deltaTime * 10f);
				
				// The yaw compared is the agent's rotation taken before this frame's slerp minus
				// this component's own rotation; under 0.1 degrees the run ends in IDLE.
				rot -= transform.rotation.eulerAngles;
				if(Mathf.Abs(rot.y) < 0.1f)
				{
					playerState = PlayerState.IDLE;
					
				}
				
			}

			
			break;

		case PlayerState.RELOAD:
			mainPlayerLocomotion.DoReload();

			ARPGFollowCameraController.arpgfcc.CameraFar();

			break;
			
		case PlayerState.INSERT:
			mainPlayerLocomotion.DoInsert();

			ARPGFollowCameraController.arpgfcc.CameraFar();
			break;

		case PlayerState.IDLECROUCH:
			mainPlayerLocomotion.DoIdle_Crouch();
			
			ARPGFollowCameraController.arpgfcc.CameraFar();
			break;

		case PlayerState.DIE:
			mainPlayerLocomotion.DoDie (1f);
			
			ARPGFollowCameraController.arpgfcc.CameraFar();
			break;
		}
	}
	
	
	// 加速
	void SpeedUp()
	{
		float mSpeed = 0f;
		if(bSquat) {
			mSpeed = squatMoveSpeed;
		}else{
			mSpeed = normalMoveSpeed;
		}
		
		// Accelerates 10 units per second up to the cap for the current stance, then clamps; from
		// 0 the standing cap of 6 takes about 0.6 s.
		if(player.moveSpeed >= mSpeed) {
			
			player.moveSpeed = mSpeed;
		}else{
			player.moveSpeed += Time.deltaTime * 10f;
			
		}
	}

	void MoveGuns(){
		
		
	}

	public void SetStateIdle()
	{
		playerState = PlayerState.IDLE;
	}
	
	
	public void InitPlayer() {
		
		// navMesh is set only here, so ToLeft, ToRight and the RUN branch of UpdateAnim depend on
		// this having run.
		navMesh = GameObject.FindGameObjectWithTag("PlayerObj").GetComponent<NavMeshAgent>();
		
		// 角色控制器
		player.playerController = GameObject.FindGameObjectWithTag("PlayerObj");
		// 初始化时隐藏瞄准镜面板
		sightObject = PlayUI.playUIScript.sniperPanel.GetComponent<UIPanel>();
		if(sightObject) {
			
			sightObject.alpha = 0f;
		}
		if(armObj == null) {
			armObj = GameObject.FindGameObjectWithTag("Arms");
		}
		
		// 这种可能关闭手臂，初始化时打开它
		if(!armObj.active) {
			armObj.SetActiveRecursively(true);
		}
		
		// 武器管理器
		weaponManager = GameR.weaponManager;
		
		// 当前选择的武器
		weapon = weaponManager.GetCurSelectWeapon();
		// 可拍摄的
		enableShoot = true;
		// 绘制武器
		bDraw = true;
		// 不拍摄瞄准
		bSight = false;

		// 设置玩家的管理器
		player.SetPlayerManager(this);
		
		// BroadcastMessage calls BoltpullSound on every component of this object and its children
		// that defines it.
		BroadcastMessage("BoltpullSound");
		
		PlayUI.playUIScript.updatePlayData();

	}
	
	Transform targetTran;
	
	/// <summary>
	/// Moves to left
	/// </summary>
	public void ToLeft() {

		// Moving needs at least two real points; index 1 is the left target and index 2 the right.
		if (playerMovePoints.Length <= 2) {
			return;
		}

		targetTran = playerMovePoints[1];
		
		navMesh.SetDestination(playerMovePoints[1].position);
		
		playerState = PlayerState.RUN;
	}
	/// <summary>
	/// Moves to right
	/// </summary>
	public void ToRight() {

		if (playerMovePoints.Length <= 2) {
			return;
		}

		targetTran = playerMovePoints[2];
		
		navMesh.SetDestination(playerMovePoints[2].position);
		
		playerState = PlayerState.RUN;
	}

	/// <summary>
	/// Dos the sniper.
	/// </summary>
	public void DoSniper() {

		// Pressing scope while crouched only stands the player up and restarts the shot timer.
		if(playerState == PlayerState.IDLECROUCH) {

			playerState = PlayerState.IDLE;
			beginShootTime = Time.time;
			return;

		}

		GameSoundResPlayR.gameSoundResPlayR.SwitchShotSound();

		// Toggling is blocked while bTmpSight is set, that is, while a scope dropped by
		// DoTmpNoSight waits for EnableShoot to restore it.
		if (GameR.weaponManager.isJujiCurSelectGun () && !bTmpSight) {

			bSight = !bSight;
			// 瞄准切换
			switchSightOrNo ();

		}
	}

	bool bShoot = false;
	
	bool bJump = false;
	float beginDoJump = 0f;

	
	/// <summary>
	/// Narrows the view 1.8 degrees per frame until it is at or below GameR.fov, so it can
	/// overshoot; 60 toward 20 stops at 18.6 after 23 frames. It is started by name so
	/// switchSightOrNo2 can stop it.
	/// </summary>
	public System.Collections.IEnumerator AnimCameraFov()
	{
		while (Camera.mainCamera.fov > GameR.fov) {
			
			Camera.mainCamera.fov -= 1.8f;
			
			yield return new WaitForEndOfFrame();
		}
		
	}
	
	public System.Collections.IEnumerator AnimCameraFovNormal()
	{
		while (Camera.mainCamera.fov < 60.0f) {
			
			Camera.mainCamera.fov += 1.8f;
			
			yield return new WaitForEndOfFrame();
		}
		
	}
	
	
	/// <summary>
	/// Fades the scope overlay in by 0.1 per frame, about ten frames from 0.
	/// </summary>
	public System.Collections.IEnumerator AnimPanel()
	{
		
		while (sightObject.alpha < 1) {
			
			sightObject.alpha += 0.1f;
			
			yield return new WaitForEndOfFrame();
		}
		
	}
	
	public System.Collections.IEnumerator AnimPanelOff()
	{
		
		while (sightObject.alpha > 0) {
			
			sightObject.alpha -= 0.1f;
			
			yield return new WaitForEndOfFrame();
		}
		
	}

	/// <summary>
	/// Enters scoped view: the camera snaps to the CameraSight rotation, gun and arms are hidden,
	/// then the zoom and fade start; armObj must already be found by InitPlayer.
	/// </summary>
	private void switchSightOrNo3()
	{
		
		GamePlayR.gameSoundResPlay.SwitchShotSound();

		GameObject cameraSight = GameObject.FindGameObjectWithTag ("CameraSight");

		Camera.mainCamera.transform.localRotation = cameraSight.transform.localRotation;
		
		gunObject.SetActiveRecursively(false);
		
		armObj.SetActiveRecursively(false);
		
		// 启用拍摄
		enableShoot = true;
		
		// 相机视野逐渐减小
		StartCoroutine("AnimCameraFov");
		
		// 瞄准镜渐显
		StartCoroutine("AnimPanel");

	}
	
	public void switchSightOrNo2()
	{
		// The running zoom and fade are stopped first so they cannot overwrite the fov and alpha
		// reset below.
		StopCoroutine("AnimCameraFov");
		StopCoroutine("AnimPanel");

		GameObject cameraMain = GameObject.FindGameObjectWithTag ("CameraMain");

		Camera.mainCamera.transform.localRotation = cameraMain.transform.localRotation;
		
		Camera.mainCamera.fov = 60f;
		
		sightObject.alpha = 0f;
		
		gunObject.SetActiveRecursively(true);
		
		armObj.SetActiveRecursively(true);
		
	}
	
	// 狙击镜 切换
	private void switchSightOrNo()
	{
		
		if (bSight) {			
			
			switchSightOrNo3();
			
		} else {
			
			switchSightOrNo2();
		}
		
	}
	
	
	
	
	/// <summary>
	/// 临时关闭零时的瞄准镜，
	/// </summary>
	private void DoTmpNoSight(bool reload = false)
	{
		// Only sniper guns drop the scope and block firing after a shot.
		if (!isJuji ()) {
			return;
		}

		// While scoped, the camera shakes after 0.25 s and the scope drops after 1 s;
		// switchSightOrNoDelay then sets bTmpSight so EnableShoot brings it back.
		if (bSight) { // 如果瞄准镜头

			Invoke("ShakeCamera2", 0.25f);
			Invoke ("switchSightOrNoDelay", 1f);
			
		}
		
		enableShoot = false;
		

	}
	
	private void switchSightOrNoDelay()
	{
		bSight = false;
		switchSightOrNo ();
		
		bTmpSight = true;
	}

	private void ShakeCamera2()
	{
		// Both tweens are rewound before playing so every shake restarts from its start pose.
		Camera.mainCamera.GetComponent<TweenPosition> ().ResetToBeginning ();
		Camera.mainCamera.GetComponent<TweenPosition> ().PlayForward ();
		
		Camera.mainCamera.GetComponent<TweenRotation> ().ResetToBeginning ();
		Camera.mainCamera.GetComponent<TweenRotation> ().PlayForward ();
		
	}
	 
	public void DoHide()
	{
		// Toggles crouch; the setter still ignores this during reload or death.
		if (playerState != PlayerState.IDLECROUCH) {

			playerState = PlayerState.IDLECROUCH;

		} else {

			playerState = PlayerState.IDLE;
		}
	}
	
	/// <summary>
	/// 如果玩家需要重新装填武器“真”手枪人表明当前状态/
	/// </summary>
	public bool ReloadGun (bool qz)
	{

		// Returns true when the caller must not fire this frame, false when firing may go ahead.
		if (isKnife ()) {
			return false;
		}

		// For grenades, and while a reload is pending, the clip logic is skipped: an empty grenade
		// stock blocks with a dry-fire message, otherwise firing continues.
		if (bReload || player.curSelectedGun == (int)GUNS.BOMB) { // 如果是雷的不进行换子弹

			if (GameR.propManager.getCurSelectedGrenades ().getCount () <= 0) { // 如果当前雷为0不进行投出

				GameSoundResPlayR.gameSoundResPlayR.DryFire();

				ShowMessage.msg.showMsg(GameStringR.noBombs);

				return true;

			}

			return false;
			
		}
		
		// qz forces a reload; without it a reload starts only on an empty clip, and a forced
		// reload on a full clip does nothing.
		if (qz || weapon.getBullets() == 0) {

			if (qz && weapon.getBullets() == weapon.getBulletsPerClip()) {
				return false;
			}

			if (weapon.getClips() > 0) { // 如果还有弹夹

				// Within 0.5 s of beginShootTime the reload only blocks firing; a later call
				// starts it.
				if (Time.time - beginShootTime < 0.5f) { // 0.5秒后进行换子弹
					return true;
				} 

				// The scope drops first, then RELOAD is set; the setter holds that state until
				// EnableShoot refills the clip, spends one clip and writes IDLE directly.
				DoTmpNoSight(true);

				bReload = true;

				playerState = PlayerState.RELOAD;
				
				gunSoundController.ClipSound();
				
				enableShoot = false; // 禁止射击
			} else {

				GameSoundResPlayR.gameSoundResPlayR.DryFire();

				// 没有子弹了
				ShowMessage.msg.showMsg(GameStringR.noBullets);
				
			}
			// With no clips left the gun only dry-fires, yet true is still returned so no shot is
			// made.
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Linear scan of wpSniperIndex for the current gun; isKnife does the same over wpKnifeIndex.
	/// </summary>
	bool isJuji(){

		bool bJuji = false;

		for (int i = 0; i < WeaponManagerR.wpSniperIndex.Length; i++) {
			
			if (player.curSelectedGun == WeaponManagerR.wpSniperIndex [i]) {
				
				bJuji = true;
				
			}

		}

		return bJuji;
	}

	bool isKnife(){
		
		bool bKnife = false;
		
		for (int i = 0; i < WeaponManagerR.wpKnifeIndex.Length; i++) {
			
			if (player.curSelectedGun == WeaponManagerR.wpKnifeIndex [i]) {
				
				bKnife = true;
				
			}
			
		}
		
		return bKnife;
	}



	/// <summary>
	/// fire.
	/// </summary>
	public void shoot() {

		// Firing while crouched only stands up: shooting is disabled and EnableShoot re-enables it
		// 0.3 s later.
		if(playerState == PlayerState.IDLECROUCH) {

			playerState = PlayerState.IDLE;
			beginShootTime = Time.time;
			enableShoot = false;

			EnableShoot();

			return;

		}

		if(!enableShoot) { // 不允许射击
			return;
		}

		if (ReloadGun (false)) { // 装载时不进行枪支调用

			return;

		}

		// With shootingInterval 0.1 and the last shot at 2.0 s, a call at 2.05 s fires nothing but
		// still sets the SHOOT pose.
		float diff = Time.time - beginShootTime;

		if(diff >= weapon.shootingInterval)
		{

			beginShootTime = Time.time;
			
			doShoot();
		}

		playerState = PlayerState.SHOOT;
		bShoot = true;
	}
	
	/// <summary>
	/// Dos the shoot.
	/// </summary>

	void doShoot(){

		gunSoundController.ShootSound();


		player.shootCount ++;

		// Each call takes one bullet, on the grenade path too.
		weapon.bullets --; // 减少子弹

		if (player.curSelectedGun != (int)GUNS.BOMB) { // 不进行射击判断


			// The muzzle flash shows only in unscoped view; shootPos is looked up by name when the
			// inspector reference is missing.
			if(!bSight)  {
				
				if(!shootPos) {
					
					GameObject go = GameObject.Find("shootPos");
					
					shootPos = go.transform;
					
				}

				Debug.Log("doShoot");

				fireEffect.Play();

				
			}

			Ray ray;
			
			// Scoped shots aim through arm.armSightVec3 and unscoped shots through arm.armVec3,
			// both as screen points.
			if(bSight){

				ray = Camera.mainCamera.ScreenPointToRay(arm.armSightVec3);
				
			}else{
				
				ray = Camera.mainCamera.ScreenPointToRay(arm.armVec3);
				
			}
			
			RaycastHit hit = new RaycastHit();
			
			// Only colliders in layerMask are hit, at unlimited range; the tag picks a headshot
			// (ApplyDamage true), a body shot (false) or a wall impact, and only the first two add
			// to shoothited.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)) {
				
				if(hit.collider.gameObject.tag == "GangsterHead"){

					effectsManager.PlayBloodOutEffect(hit.point);	
					
					hit.collider.gameObject.SendMessageUpwards("ApplyDamage", true);
					
					player.shoothited += 1;
				}else if(hit.collider.gameObject.tag ==  "GangsterBody"){

					effectsManager.PlayBloodOutEffect(hit.point);
					hit.collider.gameObject.SendMessageUpwards("ApplyDamage", false);
					
					player.shoothited += 1;
					
				}else{
					
					effectsManager.PlayHitWallEffect(hit.point);
					
				}
				
			}
			
			ShootSoundAndAnim();
			
			
		}else {

			// Grenades share one global cooldown in PlayUI: the throw and EnableShoot are
			// scheduled one second out, while the count drops at once.
			if(Time.time - PlayUI.gStartCoolTime <= PlayUI.gCoolTime){
				
				ShowMessage.msg.showMsg(GameStringR.gCooling);	
				
			}else{
				
				
				PlayUI.gStartCoolTime = Time.time;
				
				Invoke("ThrowBomb", 1);
				Invoke("EnableShoot", 1);

				enableShoot = false;

				PropR propR = GameR.propManager.getCurSelectedGrenades();

				propR.setCount(propR.getCount() - 1, false);
				
			}


		}


	}

	/// <summary>
	/// 雷辅助技能特别投射
	/// </summary>
	public void ThrowGrenade(){
		
		// Same cooldown as the grenade path of doShoot, but the bomb is thrown at once and
		// shooting is not disabled.
		if(Time.time - PlayUI.gStartCoolTime <= PlayUI.gCoolTime){
			
			ShowMessage.msg.showMsg(GameStringR.gCooling);	
			
		}else{
			
			
			PlayUI.gStartCoolTime = Time.time;
			
			ThrowBomb();

			PropR propR = GameR.propManager.getCurSelectedGrenades();

			propR.setCount(propR.getCount() - 1, false);
			
		}
		
	}

	/// <summary>
	/// 地雷的实例化
	/// </summary>
	private void ThrowBomb(){

		Transform go = GameObject.FindGameObjectWithTag ("TowardTo").transform;

		// Spawns the selected grenade prefab at the camera and pushes it with 1500 along the
		// camera's forward and 400 along its up, so the arc follows the view.
		GameObject bomb = Object.Instantiate (GamePlayR.gameRes.bombs[GameR.propManager.curSelectedGrenade], Camera.mainCamera.transform.position,
		                                        Quaternion.identity) as GameObject;

		bomb.rigidbody.AddForce (Camera.mainCamera.transform.forward * 1500 + Camera.mainCamera.transform.up * 400);

	}

	
	/// <summary>
	/// Enables the shoot.
	/// </summary>
	public void EnableShoot()
	{

		// Shooting stays off here and is re-enabled only 0.3 s later by EnableShootDelay.
		enableShoot = false;
		
		// A scope dropped by DoTmpNoSight is restored after 0.3 s.
		if(bTmpSight) {
			
			bSight = true;
			Invoke("switchSightOrNo3", 0.3f);
			bTmpSight = false;
		}
		
		// Finishing a reload refills to bulletsPerClip and spends one clip; the state is written
		// to playerStateTmp because the setter rejects leaving RELOAD.
		if(bReload){
			
			weapon.setBullets(weapon.getBulletsPerClip(), false);
			
			weapon.setClips(weapon.getClips() - 1, false);
			
			bReload = false;

			playerStateTmp = PlayerState.IDLE;
			
		}
		
		Invoke("EnableShootDelay", 0.3f);
		
	}
	
	public void EnableShootDelay()
	{
		enableShoot = true;
	}
	
	/// <summary>
	/// 应用玩家受到的伤害
	/// </summary>
	/// <param name="lv">Lv.</param>
	public void ApplyDamage (float lv)
	{
		// Damage is ignored while dead, crouched, inserting or reloading.
		if(playerState == PlayerState.DIE || playerState == PlayerState.IDLECROUCH || playerState == PlayerState.INSERT || playerState == PlayerState.RELOAD) 
			
		{
			return;
			
		}
		
		float damageLv = 0;

		// The listed modes pass lv through unchanged; any other mode leaves damageLv at 0.
		switch (GameR.modeManager.curMode) {

		case GameMode.CompetitiveMode:
		case GameMode.EliteMode:
		case GameMode.SniperMode:
		case GameMode.KnifeMode:
			
			damageLv = lv;
			
			break;
		case GameMode.ZombieMode:

			damageLv = lv;
			
			break;
		}
		
		player.blood = player.blood - damageLv;

		// At zero blood the player dies, the scope is forced off and the game-over screen follows
		// after 2 s.
		if (player.blood <= 0) {

			player.blood = 0f;

			playerState = PlayerState.DIE;
			playerRManager.switchSightOrNo2();

			Invoke("ShowGameOverDelay", 2f);
			
		}
		
		Vector3 pos = transform.position;
		
		pos.y = shootPos.position.y;
		pos.x = shootPos.position.x;
		
		PlayUI.playUIScript.updatePlayData();
		
		PlayUI.playUIScript.PlayBlood();
		
	}
	
	/// <summary>
	/// Shows the game over delay.
	/// </summary>
	private void ShowGameOverDelay()
	{
		player.blood = 0;
		GameR.gameManager.bGameOver = true;
		GameR.gameManager.bWin = false;
		
		OverUI.overUIScript.ShowGameOver();
	}
	
	/// <summary>
	/// Shootings the sound and animation.
	/// </summary>
	void ShootSoundAndAnim()
	{
		DoTmpNoSight();
		
	}

	public static PlayerR GetPlayer(){
		return player;
	}


	public void Jump()
	{
		
		// A jump cannot start while squatting or mid-jump; DoJump clears bJump once 0.6 s have
		// passed.
		if (!bSquat && !bJump) {
			
			bJump = true;
			
			beginDoJump = Time.time;
		}
		
	}
	
	
	private void DoJump()
	{
		if (Time.time - beginDoJump < 0.3f) { // 0.3 暂停 0.3 - 0.6跳

			Vector3 moveDestination;
			moveDestination.x = moveDestination.z = 0;
			
			moveDestination.y = 7f * Time.deltaTime;
			
			return;
			
		}else if(Time.time - beginDoJump > 0.6f){
			
			bJump = false;
		}

		return;
	}
}
