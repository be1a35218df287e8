/*
 * Controls the player in the GamePlay scene. StartLevel reads GlobalInfo.selLevelNo to activate
 * that level's set, place the player and show only the matching target counters. FixedUpdate turns
 * touch-axis input into rigidbody velocity, with timed sprints and fixed-speed jumps, while Update
 * handles turning, walk animations and a push back from Block_R walls. OnGUI draws a marker over
 * each TargetMan object in front of the player. Pause, exit and reload buttons share FadeInScreen
 * and FadeOutScreen, and runFlag, jumpFlag and GlobalInfo.groundFlag are the state that the
 * physics and animation code share.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GameGlobalInfo;
using I2.Loc;

public class PlayerController : MonoBehaviour {
	public GameObject[] levelSets;
	public Transform[] playerStartPositions;

	public Transform scorePos1;
	public Transform scorePos2;
	
	public GameObject swimmanScorePos;
	public GameObject boatmanScorePos;
	public GameObject yachtmanScorePos;
	public GameObject beachmanScorePos;
	public GameObject housemanScorePos;


	public UILabel swimmanScore;
	public UILabel boatmanScore;
	public UILabel yachtmanScore;
	public UILabel beachmanScore;
	public UILabel housemanScore;


	public TouchController myTouchController;
	
	public GameObject uiControlls;
	public GameObject pauseWin;
	public GameObject exitWin;
	
	public GameObject FailedWin;
	
	public UILabel LevelLabel;
	
	public Animation playerAnimation;
	public GameObject waterParticle;
	
	//EnemyEnergy and time slider
	
	public UISlider timeSlider;
	
	//EnemyEnergy and time slider
	
	//SoundEffects
	public AudioClip playerVoice;
	public AudioSource gameAudioSource;
	public AudioClip breakSound;
	//SoundEffects
	//Enemy target
	public Texture2D TargetTexture;
	/// <summary>
	/// Marker size in pixels, set once in Start from the screen width.
	/// </summary>
	private Vector2 enemyTargetSize;
	private GameObject[] objs;
	/// <summary>
	/// Sprint length in seconds.
	/// </summary>
	private const float runSeconds = 0.7f;
	
	//AD run stop
	private float str;
	/// <summary>
	/// str and spd hold the horizontal and vertical touch axes read in FixedUpdate; Update reads
	/// str for turning and animation, so it uses the value from the latest physics step.
	/// </summary>
	private float spd;
	/// <summary>
	/// True while JumpAction runs; it blocks new jumps and the turn animations in Update.
	/// </summary>
	private bool jumpFlag = false;
	/// <summary>
	/// Set by RunPlayer and cleared in FixedUpdate once currRunSeconds runs out.
	/// </summary>
	private bool runFlag = false;
	//AD run stop
	//Sink Ship
	public GameObject CongratWin;
	//Sink Ship
	//Water fade plane
	public GameObject fadePlane;
	//Water fade plane
	private CharacterController charact;
	private RaycastHit hit;
	/// <summary>
	/// Targets farther than this, in world units, get no marker in OnGUI.
	/// </summary>
	private float DistanceSee= 5000;
	
	public float forwardSpeed = 800.0f;
	public float forwardRunSpeed = 3500.0f;
	
	/// <summary>
	/// Counts down only while runFlag is set, and resets to runSeconds when a sprint ends.
	/// </summary>
	private float currRunSeconds = runSeconds;
	
	void Start() {
		//give size to enemy target based on res
		
		enemyTargetSize.x = Screen.width*TargetTexture.width*0.0006f;
		// Both sides scale with Screen.width, so the marker keeps the texture's aspect ratio; e.g.
		// a 64x32 texture on a 1280-wide screen gives 49.152 x 24.576 pixels.
		enemyTargetSize.y = Screen.width*TargetTexture.height*0.0006f;
		
		StartLevel();
	}
	
	/// <summary>
	/// Resets the shared state for GlobalInfo.selLevelNo, which must index levelSets,
	/// playerStartPositions and the 20-entry kill arrays. Each reload of the scene reaches it
	/// through Start, and the static selLevelNo still holds the level chosen before the load.
	/// </summary>
	public void StartLevel(){
		GameGlobalInfo.GlobalInfo.gameState = GameGlobalInfo.GlobalInfo.enumGameState.Ingame;
		GameGlobalInfo.GlobalInfo.groundFlag = false;
		
		if(GameGlobalInfo.GlobalInfo.soundFlag){
			AudioListener.volume = 1;
			gameAudioSource.Play();
		}
		
		// FadeInScreen leaves timeScale at 0, so a reload from the pause or exit window would
		// otherwise start frozen.
		Time.timeScale = 1;
		
		timeSlider.value = 1;
		
		myTouchController.gameObject.SetActive(true);
		uiControlls.SetActive(true);
		
		// Lerp with 0 gives Color.clear, so the overlay starts transparent.
		fadePlane.GetComponent<Renderer>().material.color = Color.Lerp(Color.clear, Color.black, 0f);
		
		
		levelSets[GameGlobalInfo.GlobalInfo.selLevelNo].SetActive(true);
		transform.position = playerStartPositions[GameGlobalInfo.GlobalInfo.selLevelNo].position;
		transform.localRotation = playerStartPositions[GameGlobalInfo.GlobalInfo.selLevelNo].rotation;

		// The branches repeat every five levels: remainder 0 shows swimmers and boats, 1 swimmers
		// and beach people, 2 swimmers and yachts, 3 yachts only, 4 houses only. Each label reads
		// as target then " / 0"; e.g. level 0 shows "3 / 0" for swimmers and "2 / 0" for boats.
		if(GameGlobalInfo.GlobalInfo.selLevelNo == 0){
			swimmanScorePos.transform.position = scorePos1.position;
			boatmanScorePos.transform.position = scorePos2.position;

			swimmanScorePos.gameObject.SetActive(true);
			boatmanScorePos.gameObject.SetActive(true);

			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			boatmanScore.text = GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 1){
			swimmanScorePos.transform.position = scorePos1.position;
			beachmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			beachmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			beachmanScore.text = GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 2){
			swimmanScorePos.transform.position = scorePos1.position;
			yachtmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			yachtmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 3){
			yachtmanScorePos.transform.position = scorePos1.position;
			
			yachtmanScorePos.gameObject.SetActive(true);
			
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 4){
			// Unlike the other counters, the house counter is not moved to scorePos1 and keeps its
			// scene position.
			housemanScorePos.gameObject.SetActive(true);
			
			housemanScore.text = GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 5){
			swimmanScorePos.transform.position = scorePos1.position;
			boatmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			boatmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			boatmanScore.text = GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 6){
			swimmanScorePos.transform.position = scorePos1.position;
			beachmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			beachmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			beachmanScore.text = GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 7){
			swimmanScorePos.transform.position = scorePos1.position;
			yachtmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			yachtmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 8){
			yachtmanScorePos.transform.position = scorePos1.position;
			
			yachtmanScorePos.gameObject.SetActive(true);
			
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 9){
			housemanScorePos.gameObject.SetActive(true);
			
			housemanScore.text = GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 10){
			swimmanScorePos.transform.position = scorePos1.position;
			boatmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			boatmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			boatmanScore.text = GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 11){
			swimmanScorePos.transform.position = scorePos1.position;
			beachmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			beachmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			beachmanScore.text = GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 12){
			swimmanScorePos.transform.position = scorePos1.position;
			yachtmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			yachtmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 13){
			yachtmanScorePos.transform.position = scorePos1.position;
			
			yachtmanScorePos.gameObject.SetActive(true);
			
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 14){
			housemanScorePos.gameObject.SetActive(true);
			
			housemanScore.text = GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 15){
			swimmanScorePos.transform.position = scorePos1.position;
			boatmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			boatmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			boatmanScore.text = GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 16){
			swimmanScorePos.transform.position = scorePos1.position;
			beachmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			beachmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			beachmanScore.text = GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 17){
			swimmanScorePos.transform.position = scorePos1.position;
			yachtmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			yachtmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 18){
			yachtmanScorePos.transform.position = scorePos1.position;
			
			yachtmanScorePos.gameObject.SetActive(true);
			
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 19){
			housemanScorePos.gameObject.SetActive(true);
			
			housemanScore.text = GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		
		timeSlider.value = 1;
		// The level clock starts from initTimeLimit (40), not from timeLimit.
		GameGlobalInfo.GlobalInfo.currTimes = GameGlobalInfo.GlobalInfo.initTimeLimit;
		
		StartCoroutine( "LevelNumShow" );
	}
	
	void FixedUpdate (){
		// After the level ends, no input is read and no velocity is written here.
		if(GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd) return;
		
		str = myTouchController.GetAxis("Horizontal");
		spd = myTouchController.GetAxis("Vertical");
		
		if (runFlag) {
			
			// Inside FixedUpdate Time.deltaTime is the fixed step, so with a 0.02 s step a 0.7 s
			// sprint lasts about 35 steps.
			if (currRunSeconds > 0) {
				
				currRunSeconds -= Time.deltaTime;
			} else {
				currRunSeconds = runSeconds;
				playerAnimation.CrossFade("PlayerWalk");	
				playerAnimation["PlayerWalk"].speed = 1f;
				runFlag = false;
				
			}
			
		}
		
		
		// && binds tighter than ||, so the splash hides when both axes are zero or whenever the
		// player is grounded.
		if(spd==0 && str==0 || GameGlobalInfo.GlobalInfo.groundFlag){
			waterParticle.SetActive(false);
		} else {
			waterParticle.SetActive(true);
		}
		
		
		// A jump ignores spd and always drives forward at full speed, faster while sprinting.
		if(jumpFlag){
			if (runFlag) {
				GetComponent<Rigidbody>().velocity = transform.forward * forwardRunSpeed;
			}
			else {
				GetComponent<Rigidbody>().velocity = transform.forward * forwardSpeed;
			}
		} else {
		if(runFlag){
			
			// A sprint with no vertical input still moves forward at full run speed; a negative
			// spd runs backward.
			if(spd==0){
				spd = 1;
			}
			GetComponent<Rigidbody>().velocity = transform.forward * forwardRunSpeed * spd;
			
		}else{
			// Assigning velocity replaces the whole vector each step; e.g. spd 0.5 gives 400 units
			// per second along transform.forward.
			GetComponent<Rigidbody>().velocity = transform.forward * forwardSpeed * spd;
		}
		}
		
	}
	
	void Update(){
		// Key-downs last one frame, so keys are read once a frame, as FixedUpdate did: not while
		// paused, nor once the level has ended. May reload the scene or pause the game.
		if(Time.timeScale != 0 && GameGlobalInfo.GlobalInfo.gameState != GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd) KeyboardInput();
		
		Vector3 origin = transform.position;
		Vector3 right = transform.TransformDirection(1, 0, 0);
		
		// Casts 2 units along the player's local right; a Block_R hit pushes the player back along
		// its local -Z at 3 units per second.
		if (Physics.Raycast(origin, right, out hit, 2f)) {		
			
			if (hit.collider.tag == "Block_R") {
				transform.Translate(-Vector3.forward*3*Time.deltaTime);
				
				// Returning here skips the level-end check, the animations and turning, so the
				// push-back still works after the level ends.
				return;
			}
				
		}
		
		if(GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd) return;
		
		
		// A stick value beyond 0.7 either way picks the left or right turn clip, otherwise the
		// walk clip.
		if(!jumpFlag && !runFlag && GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.Ingame && !playerAnimation.IsPlaying("Eat")){
			
			if(str < -0.7){
				playerAnimation.CrossFade("LeftRound");
			}else if(str > 0.7){
				playerAnimation.CrossFade("RightRound");
			}else{
				playerAnimation.CrossFade("PlayerWalk");
			}	
			
		}
		
		
		
		// Turns by str times deltaTime each frame about the local up axis, so the turn rate
		// follows the last physics step's str.
		transform.RotateAroundLocal(Vector3.up,Time.deltaTime * str);
		
	}
	
	
	private Vector3 screenPos;
	
	private Vector3 dir = new Vector3(0, 0, 0);
	
	/// <summary>
	/// OnGUI can run several times a frame, and each call searches for TargetMan objects again.
	/// </summary>
	void OnGUI(){
		
		if(GameGlobalInfo.GlobalInfo.gameState != GameGlobalInfo.GlobalInfo.enumGameState.Ingame) return;
		
		objs = GameObject.FindGameObjectsWithTag("TargetMan");
		
		for(int i=0; i<objs.Length; i++)
		{
			if(objs[i])
			{
				dir = (objs[i].transform.position - transform.position).normalized;
				
				float  direction = Vector3.Dot(dir, transform.forward);
				
				
				// A dot of at least 0.5 keeps only targets within 60 degrees of the player's
				// facing.
				if(direction >= 0.5f){
								
					float distance = Vector3.Distance(objs[i].transform.position,transform.position);
					
					if(DistanceSee > distance && objs[i].gameObject != null){		
						
						dir = (objs[i].transform.position - Camera.main.transform.position).normalized;
						
						direction = Vector3.Dot(dir, Camera.main.transform.forward);
						
						// Rejects targets well behind the camera, where WorldToScreenPoint would
						// mirror them onto the screen.
						if(direction > -0.5f)
						{
				
							screenPos = Camera.main.WorldToScreenPoint(objs[i].transform.position);
							
							// GUI y runs down while screen y runs up, so the rect is flipped,
							// centred horizontally and has its bottom edge at the target; e.g.
							// screenPos (400,300), height 720 and a 50x50 marker give
							// Rect(375,370,50,50).
							GUI.DrawTexture(new Rect(screenPos.x - enemyTargetSize.x/2, Screen.height - screenPos.y - enemyTargetSize.y, enemyTargetSize.x, enemyTargetSize.y), TargetTexture);					
							
						}
					}	
				}
			}
		}		
	}

	public void RunPlayer(){
		// Refused once the time slider is empty; otherwise FixedUpdate sprints for runSeconds
		// while the walk clip plays at 7x speed.
		if(timeSlider.value<=0) return;

		runFlag = true;
		playerAnimation.CrossFade("PlayerWalk");
		playerAnimation["PlayerWalk"].speed = 7f;
	}
	public void Jump(){
		if(timeSlider.value<=0) return;

		// No new jump while one runs or while grounded on a Plane.
		if(!jumpFlag & !GameGlobalInfo.GlobalInfo.groundFlag) 
			StartCoroutine( JumpAction() );
	}
	IEnumerator LevelNumShow(){
		// The shown number is selLevelNo + 1, so level 0 reads as 1.
		if( LocalizationManager.CurrentLanguage == "Chinese"){
			LevelLabel.text = "关卡 " + (GameGlobalInfo.GlobalInfo.selLevelNo + 1);
		}
		else {
			//Default
			LevelLabel.text = "Level " + (GameGlobalInfo.GlobalInfo.selLevelNo + 1);
		}

		LevelLabel.gameObject.SetActive(true);
		// WaitForSeconds uses scaled time, so a pause keeps the label on screen.
		yield return new WaitForSeconds(0.8f);
		LevelLabel.gameObject.SetActive(false);
	}
	IEnumerator JumpAction(){
		jumpFlag = true;
		playerAnimation.CrossFade("Jump");
		// jumpFlag stays set for the Jump clip's length in scaled time, which a pause stretches.
		yield return new WaitForSeconds(playerAnimation.GetClip("Jump").length);
		playerAnimation.CrossFade("PlayerWalk");
		jumpFlag = false;
	}
	void OnTriggerEnter ( Collider col  ){
		if(col.gameObject.tag=="Building"){
		gameAudioSource.PlayOneShot(breakSound);
		}
	}
	void OnCollisionEnter (Collision collision){
		// Touching a Plane frees the body's rotation and sets groundFlag, which blocks jumps and
		// the splash until OnCollisionExit clears it.
		if(collision.gameObject.tag=="Plane"){
			GetComponent<Rigidbody>().freezeRotation = false;
			GameGlobalInfo.GlobalInfo.groundFlag = true;
		} else if (collision.gameObject.tag=="Building"){
			gameAudioSource.PlayOneShot(breakSound);
		}
	}
	void OnCollisionExit (Collision collision){
		if(collision.gameObject.tag=="Plane"){
			GetComponent<Rigidbody>().freezeRotation = true;
			GameGlobalInfo.GlobalInfo.groundFlag = false;
		}
	}
	
	public void OnPlayerVoice(){
		// Refused once the time slider is empty, like sprinting and jumping.
		if(timeSlider.value<=0) return;

		gameAudioSource.PlayOneShot(playerVoice);
	}
	public void Replay(){
		pauseWin.SetActive(false);
		Application.LoadLevel("GamePlay");
	}
	public void Retry(){
		FailedWin.SetActive(false);
		Application.LoadLevel("GamePlay");
	}
	public void NextLevel(){
		CongratWin.SetActive(false);
		// The static selLevelNo survives the reload, and StartLevel indexes the level arrays with
		// the new value.
		GameGlobalInfo.GlobalInfo.selLevelNo++;
		Application.LoadLevel("GamePlay");
	}
	public void Exit(){
		Application.Quit();
	}
	public void GamePause(){
		// Asks LorroFenAdManager for its pause interstitial before dimming the screen.
		LorroFenAdManager.Instance.ShowInterstitial("pause");
		FadeInScreen();
		pauseWin.SetActive(true);
		
	}
	public void GameResume(){
		pauseWin.SetActive(false);
		FadeOutScreen();
	}
	
	private void FadeInScreen(){
		// A timeScale of 0 stops FixedUpdate and so all movement, and Update skips KeyboardInput
		// while it holds.
		Time.timeScale = 0;
		
		myTouchController.gameObject.SetActive(false);
		uiControlls.SetActive(false);
		
		// Lerp at 0.7 gives black with alpha 0.7 for the pause dimming.
		fadePlane.GetComponent<Renderer>().material.color = Color.Lerp (Color.clear, Color.black, 0.7f);
		// Stop rewinds the music, so FadeOutScreen restarts it from the beginning.
		gameAudioSource.Stop();
	}
	private void FadeOutScreen(){
		Time.timeScale = 1;
		
		myTouchController.gameObject.SetActive(true);
		uiControlls.SetActive(true);
		
		fadePlane.GetComponent<Renderer>().material.color = Color.Lerp (Color.clear, Color.black, 0);
		
		if(GameGlobalInfo.GlobalInfo.soundFlag){
			
			// Music restarts only when sound is on.
			gameAudioSource.Play();
		}
	}
	
	public void LoadMainMenu(){
		Application.LoadLevel("MainMenu");
	}
	
	public void ShowExit(){
		// Time stays frozen from the pause while the exit window is open.
		pauseWin.SetActive(false);
		exitWin.SetActive(true);
	}
	public void quitYesButtonPress(){
		Application.Quit();
	}
	public void quitNoButtonPress(){
		// Undoes GamePause: timeScale, controls, fade and music.
		FadeOutScreen();
		exitWin.SetActive(false);
	}
	
	/// <summary>
	/// Called from Update. Keys 1–6 select levels 0–5 and reload GamePlay, and they fire for
	/// as long as the key is held.
	/// </summary>
	private void KeyboardInput(){
		// UpArrow goes through RunPlayer, so it is refused on an empty slider just like the
		// button.
		if( Input.GetKeyDown( KeyCode.UpArrow ) ){
			RunPlayer();
		}
		
		if( Input.GetKeyDown( KeyCode.Escape ) ){
			GamePause();
		}

		if(Input.GetKey(KeyCode.Alpha1)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 0;
			Application.LoadLevel("GamePlay");
		}
		if(Input.GetKey(KeyCode.Alpha2)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 1;
			Application.LoadLevel("GamePlay");
		}
		if(Input.GetKey(KeyCode.Alpha3)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 2;
			Application.LoadLevel("GamePlay");
		}
		if(Input.GetKey(KeyCode.Alpha4)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 3;
			Application.LoadLevel("GamePlay");
		}
		if(Input.GetKey(KeyCode.Alpha5)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 4;
			Application.LoadLevel("GamePlay");
		}
		if(Input.GetKey(KeyCode.Alpha6)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 5;
			Application.LoadLevel("GamePlay");
		}
	}
}
