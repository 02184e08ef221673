/*
 * Plays the game's background music and sound effects through a singleton that owns one music
 * AudioSource and two effect AudioSources. InitGameAudio and InitUIAudio load effect clips on
 * demand from Resources. Each play method hands its clip to PlaySfx, which uses the first effect
 * source, or to PlaySfx2, which uses the second source and can loop. A clip that was never loaded
 * stays null and is skipped, so playing before the matching Init call, or at low quality, stays
 * silent instead of failing. Start reads the music and sound switches from saved settings, and
 * many gameplay sounds are muted while a replay runs.
 */
using UnityEngine;
using System.Collections;
public class AudioManager : Singleton<AudioManager>
{	
	
	
	public AudioClip buttonClick;
	
	/// <summary>
	/// Parent object that SetMusic switches on and off; when unassigned, SetMusic only records the
	/// flag and never starts playback.
	/// </summary>
	public GameObject music;
	public AudioSource sound;
	/// <summary>
	/// Second effect channel, so looping clips and the delayed score clip do not cut off whatever
	/// is playing on sound.
	/// </summary>
	public AudioSource sound2;
	
	public AudioSource musicSource;
	public AudioClip[] bgm;
	
	//Sfx
	private AudioClip closeDoor;
	private AudioClip electric;  
	private AudioClip ice; 
	private AudioClip launch; 
	private AudioClip wave; 
	private AudioClip stop; 
	private AudioClip fuel; 
	private AudioClip steel; 
	private AudioClip spike; 
	private AudioClip mine; 
	private AudioClip ballExplosion; 
	private AudioClip carCollision; 
	private AudioClip carExplosion; 
	private AudioClip ballHit; 
	private AudioClip countDown; 
	
	private AudioClip gameOver; 
	private AudioClip winOver; 
	
	private AudioClip score; 
	private AudioClip cheer; 
	private AudioClip boost;

	private AudioClip[] stars;

	// ui sound effect.
	private AudioClip uiWin;
	private AudioClip uiLose;
	private AudioClip uiGarage;
	private AudioClip uiTab;
	private AudioClip uiEquip;
	private AudioClip uiReward;
	private AudioClip uiLuckyBuy;
	private AudioClip uiLuckyCoin;
	private AudioClip uiLuckyTurn;
	private AudioClip uiLuckySuper;
	
	private AudioClip uiScrews;
	private AudioClip uiGems;
	private AudioClip uiUnlock;


	/// <summary>
	/// Inspector defaults only; Start overwrites both from the saved game settings.
	/// </summary>
	internal bool isMusicOn = true;
	internal bool isSoundOn = true;	
	
	void Start() {
		isMusicOn = Singleton<GameDataManager>.Instance.gameSetting.isMusicOn;
		isSoundOn = Singleton<GameDataManager>.Instance.gameSetting.isSoundOn;
		SetMusic(isMusicOn);
	}
	
	public void PlayBGM(int idx)
	{
		// A missing array, an index past the end or an empty slot leaves the current clip
		// untouched.
		if (bgm == null || bgm.Length <= idx || bgm[idx] == null){
			return;
		}
		// The clip is assigned even while music is off, so a later SetMusic(true) starts this
		// track.
		musicSource.clip = bgm[idx];
		if (isMusicOn == false) {
			return;
		}
		
		musicSource.Play();
	}
	
	public void StopMusic()
	{
		musicSource.Stop();
	}
	
	public void ButtonClick()
	{
		PlaySfx(buttonClick, 0.4f);
	}

	public void SetMusic(bool on)
	{
		
		if(on){
			if(music)
			{
				music.SetActiveRecursively(true);
				musicSource.Play();
			}
		}else{
			if(music)
			{
				music.SetActiveRecursively(false);
			}
		}
		isMusicOn = on;
	}
	
	// Play sfx
	private void PlaySfx(AudioClip audioClip, float volume=0.6f) {
		// Every call shares one AudioSource, so a new clip cuts off the previous one.
		if(isSoundOn == false|| audioClip == null){
		   return;
		}
		
		// Ignores a repeat of the same clip during its first fifth; for a 44100-sample clip the
		// limit is 8820, so a call at timeSamples 5000 is dropped and one at 10000 restarts it.
		if(sound.clip == audioClip && sound.isPlaying 
			&& (audioClip.samples * 0.2f) > sound.timeSamples){
			return;
		}
		
		sound.volume = volume;
		sound.clip = audioClip;
		sound.Play();

	}

	/// <summary>
	/// Same duplicate rule as PlaySfx, applied to sound2.
	/// </summary>
	private void PlaySfx2(AudioClip audioClip, float volume = 0.6f, bool isLoop = false)
	{
		if (isSoundOn == false || audioClip == null)
		{
			return;
		}

		if (sound2.clip == audioClip && sound2.isPlaying
			&& (audioClip.samples * 0.2f) > sound2.timeSamples)
		{
			return;
		}
		// Loop is set on every call, so a one-shot clip played after Boost does not inherit
		// looping.
		sound2.loop = isLoop;
		sound2.volume = volume;
		sound2.clip = audioClip;
		sound2.Play();

	}

	/// <summary>
	/// Stops only if the given clip is the one on sound2, so StopBoost leaves a lucky-wheel turn
	/// sound alone and the reverse.
	/// </summary>
	private void StopSfx2(AudioClip clip)
	{
		if (sound2.clip == clip && sound2.isPlaying)
		{
			sound2.Stop();
		}
	}

	/// <summary>
	/// Returning null at low quality disables every effect, since PlaySfx and PlaySfx2 skip null
	/// clips.
	/// </summary>
	public AudioClip LoadSfx(string name)
	{
		if(QualityManager.CurrentQuality == Quality.Low)
			return null;
		
		return Resources.Load(name) as AudioClip;
	}
	
	public void HitBall(float volume=0.6f)
	{
		// Gameplay hits are muted while a replay plays back.
		if(Singleton<Replay>.Instance.isReplay){
			return;
		}
		PlaySfx(ballHit, volume);
	}
	
	public void PlayCountDown()
	{
		if(Singleton<Replay>.Instance.isReplay){
			return;
		}
		PlaySfx(countDown);
	}
	
	public void GetWeapon()
	{
		PlayPropSfx(PropType.SpeedBallSmall);
	}
	
	/// <summary>
	/// Prop types without a case make no sound; the speed balls play at half the usual volume.
	/// </summary>
	public void PlayPropSfx(PropType prop)
	{
		if(Singleton<Replay>.Instance.isReplay){
			return;
		}
		
		switch(prop)
		{
		case PropType.Shield:
			PlaySfx(steel, 0.6f);
			break;
		case PropType.SpeedBallSmall:
		case PropType.SpeedBallBig:
			PlaySfx(fuel, 0.3f);
			break;
		case PropType.TimeStop:
			PlaySfx(stop, 0.6f);
			break;
		case PropType.Wave:
			PlaySfx(wave, 0.6f);
			break;
		case PropType.Ice:
			PlaySfx(ice, 0.6f);
			break;
		case PropType.Missile:
		case PropType.Claw:
		case PropType.SeekMissile:
			PlaySfx(launch, 0.6f);
			break;
		case PropType.SolidDoor:
			PlaySfx(closeDoor, 0.6f);
			break;
		}
	}
	

	
	public void BallExplosion()
	{
		if(Singleton<Replay>.Instance.isReplay){
			return;
		}
		
		PlaySfx(ballExplosion);
		
		// The score clip goes to sound2 after 0.2 seconds, so it layers over the explosion instead
		// of replacing it, and it is scheduled only when the explosion clip loaded.
		if(ballExplosion){
			StartCoroutine( PlayDelay(0.2f, score));
		}
	}
	
	public void GameStart_Go()
	{
		if(Singleton<Replay>.Instance.isReplay){
			return;
		}
		
		PlaySfx(score, 0.8f);
	}
	
	
	/// <summary>
	/// Runs as a coroutine on this component, so it does not fire if the object is disabled before
	/// the delay ends.
	/// </summary>
	IEnumerator PlayDelay(float time, AudioClip clip){
		yield return Yielder.GetWaitForSeconds(time);
		
		PlaySfx2(clip);
	}
	
	public void CarCollision()
	{
		if(Singleton<Replay>.Instance.isReplay){
			return;
		}
		PlaySfx(carCollision);
	}
	
	public void CarExplosion()
	{
		if(Singleton<Replay>.Instance.isReplay){
			return;
		}
		PlaySfx(carExplosion);
	}
	
	public void GameOver()
	{
		PlaySfx(gameOver);
	}
	
	public void Boost(){
		PlaySfx2(boost, 0.6f, true);
	}
	public void StopBoost()
	{
		StopSfx2(boost);
	}

	/// <summary>
	/// Each clip is loaded only while its field is null, so repeated calls cost only the checks.
	/// </summary>
	public void InitGameAudio(){
		if(QualityManager.CurrentQuality == Quality.Low)
			return;
		
		if(closeDoor == null){
			closeDoor = LoadSfx("Audio/gameplay_closedoor");
		}
		if(electric == null){
			electric = LoadSfx("Audio/gameplay_electric");
		}
		if(ice == null){
			ice = LoadSfx("Audio/gameplay_icewave");
		}
		
		if(launch == null){
			launch = LoadSfx("Audio/gameplay_launch");
		}
		
		if(wave == null){
			wave = LoadSfx("Audio/gameplay_shockwave");
		}
		if(stop == null){
			stop = LoadSfx("Audio/gameplay_stopwatch");
		}
		if(fuel == null){
			fuel = LoadSfx("Audio/gameplay_collectfuel");
		}
		if(steel == null){
			steel = LoadSfx("Audio/gameplay_steel");
		}
		if(spike == null){
			spike = LoadSfx("Audio/gameplay_sting");
		}
		if(mine == null){
			mine = LoadSfx("Audio/gameplay_trap");
		}
		if(ballExplosion == null){
			ballExplosion = LoadSfx("Audio/gameplay_ballcrash_2");
		}
		if(carCollision == null){
			carCollision = LoadSfx("Audio/gameplay_collision");
		}
		if(carExplosion == null){
			carExplosion = LoadSfx("Audio/gameplay_carcrash");
		}
		
		if(countDown == null){
			countDown = LoadSfx("Audio/gameplay_countdown");
		}
		if(ballHit == null){
			ballHit = LoadSfx("Audio/gameplay_hitball_2");
		}
		if(gameOver == null){
			gameOver = LoadSfx("Audio/gameplay_overhooter");
		}
		if(score == null){
			score = LoadSfx("Audio/gameplay_scorehooter");
		}
		
		if(cheer == null){
			cheer = LoadSfx("Audio/gameplay_cheer");
		}

		if(boost == null){
			boost = LoadSfx("Audio/gameplay_speedup");
		}
		// The three star clips are created together; PlayGetStar expects indexes 0 to 2.
		if(stars == null){
			stars = new AudioClip[3];
			stars[0] = LoadSfx("Audio/Star1");
			stars[1] = LoadSfx("Audio/Star2");
			stars[2] = LoadSfx("Audio/Star3");
		}

		if(uiWin == null){
			uiWin = LoadSfx("Audio/UI_success");
		}
		if(uiLose == null){
			uiLose = LoadSfx("Audio/UI_lose");
		}
	}
	public void PlayUnlock()
	{
		PlaySfx(uiUnlock);
	}
	public void PlayWinOrLose(bool win)
	{
		if(win){
			PlaySfx(uiWin, 0.5f);
		}else{
			PlaySfx(uiLose, 0.5f);
		}
	}

	public void PlayGetStar(int idx)
	{
		// An index past the array is ignored. If InitGameAudio has not run, stars is null and
		// nothing plays.
		if(stars != null && stars.Length > idx)
			PlaySfx(stars[idx]);
	}
	
	/// <summary>
	/// Same lazy pattern as InitGameAudio; uiWin and uiLose are loaded there, not here.
	/// </summary>
	public void InitUIAudio(){
		if(QualityManager.CurrentQuality == Quality.Low)
			return;
		
		if(uiGarage == null){
			uiGarage = LoadSfx("Audio/UI_switch");
		}
		if(uiTab == null){
			uiTab = LoadSfx("Audio/UI_tag");
		}
		if(uiEquip == null){
			uiEquip = LoadSfx("Audio/UI_equip");
		}
		if(uiReward == null){
			uiReward = LoadSfx("Audio/UI_reward");
		}
		if(uiLuckyBuy == null){
			uiLuckyBuy = LoadSfx("Audio/UI_luckybuy");
		}
		
		if(uiLuckyCoin == null){
			uiLuckyCoin = LoadSfx("Audio/UI_luckycoin");
		}
		if(uiLuckyTurn == null){
			uiLuckyTurn = LoadSfx("Audio/UI_luckyturn");
		}
		if(uiLuckySuper == null){
			uiLuckySuper = LoadSfx("Audio/UI_luckysuper");
		}
		
		if(uiGems == null){
			uiGems = LoadSfx("Audio/UI_getgems");
		}
		
		if(uiScrews == null){
			uiScrews = LoadSfx("Audio/UI_getscrews");
		}
		
		if(uiUnlock == null){
			uiUnlock = LoadSfx("Audio/UI_fire");
		}
	}
	public void UI_ChangeToGarage(){
		PlaySfx(uiGarage, 0.6f);
	}
	public void UI_Tab(){
		PlaySfx(uiTab, 0.6f);
	}
	public void Equip(){
		PlaySfx(uiEquip, 0.6f);
	}
	public void Reward(){
		PlaySfx(uiReward, 0.6f);
	}
	public void LuckyBuy(){
		PlaySfx(uiLuckyBuy, 0.6f);
	}
	public void LuckySpin(){
		PlaySfx(uiLuckyCoin, 0.6f);
	}
	/// <summary>
	/// Loops on sound2 until StopTurn, or until another PlaySfx2 call replaces the clip.
	/// </summary>
	public void LuckyTurn(){
		PlaySfx2(uiLuckyTurn,0.6f,true);
	}
	public void  StopTurn()
	{
		StopSfx2(uiLuckyTurn);

	}

	public void LuckySuper(){
		PlaySfx(uiLuckySuper, 0.6f);
	}
	public void GetScrew(){
		PlaySfx(uiScrews);
	}
	public void GetGem(){
		PlaySfx(uiGems);
	}

}
