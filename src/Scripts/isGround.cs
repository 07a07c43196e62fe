/*
 * Runs the runner's jump and slide input, reacts to trigger contacts by tag (floor, platform,
 * hazards, plant, fly-away, slow, door, coin), and drives the death, failure and success flows.
 * The field flag gates jumping: jump clears it, and landing or staying on a Floor or platform sets
 * it again. Key counts are kept in PlayerPrefs under a boy or girl key picked by "Gender" (0
 * selects the boy keys), and the booster button is enabled only above 10 keys. Delayed steps are
 * scheduled by name with Invoke, and each callback cancels its own pending copies.
 */
using UnityEngine;
using UnityEngine.UI;

public class isGround : MonoBehaviour {

    public GameObject player;
    public Rigidbody2D playerRigid;
    public Vector3 playerPos;
    public Animator characterAnimator;
    public TweenRotation[] tweens;
    public CircularWorld circularWorldScript;
    /// <summary>
    /// Local positions given to boy_runner on death, slide and plant capture; this class never sets
    /// them, so they come from serialization or other code.
    /// </summary>
    public Vector3 playerDead;
    public Vector3 defautPos;
    public Vector3 playerSlide;
    public Vector3 plantEat;
    public BoxCollider2D headCollider;
    public BoxCollider2D bodyCollider;
    public BoxCollider2D collision;
    public BoxCollider2D groundCollision;
    public GameObject buttonBoster;
    public GameObject headProgress;
    public Sprite disableButtonBoster;
    public GameObject levelFailedPopUp;
    public GameObject buttonPause;
    public GameObject levelSucessfulPopUp;
    public Text keyHit;
    /// <summary>
    /// Not read or written in this class; counts live in PlayerPrefs.
    /// </summary>
    public int keyCount;
    public GameObject moveCount;
    public GameObject boy_runner;
    /// <summary>
    /// True while a jump is allowed; jump, leaving the ground, a coin and lingering hazards clear
    /// it.
    /// </summary>
    public bool flag = true;

    // Start is called before the first frame
    void Start () {
        // The ground collider is only switched on during a slide or by AllCollisionTriggerOn.
        groundCollision.enabled = false;
        // A missing "Gender" key reads as 0, so it falls to the boy counts.
        if (PlayerPrefs.GetInt("Gender") == 0) {
            keyHit.text = "" + PlayerPrefs.GetInt("KeyCountBoy");
            // The button is enabled only above 10, so 10 keys keeps it disabled and 11 enables it;
            // unlike UpdateKeyCount, stopBoster is not checked here.
            if (PlayerPrefs.GetInt("KeyCountBoy") > 10) {
                buttonBoster.GetComponent<Image>().sprite = circularWorldScript.enableButtonBoster;
                buttonBoster.GetComponent<SpriteButton>().enabled = true;
            }
            else {
                buttonBoster.GetComponent<Image>().sprite = circularWorldScript.disableButtonBoster;
                buttonBoster.GetComponent<SpriteButton>().enabled = false;
            }
        }
        else {
            keyHit.text = "" + PlayerPrefs.GetInt("KeyCountGirl");
            if (PlayerPrefs.GetInt("KeyCountGirl") > 10) {
                buttonBoster.GetComponent<Image>().sprite = circularWorldScript.enableButtonBoster;
                buttonBoster.GetComponent<SpriteButton>().enabled = true;
            }
            else {
                buttonBoster.GetComponent<Image>().sprite = circularWorldScript.disableButtonBoster;
                buttonBoster.GetComponent<SpriteButton>().enabled = false;
            }
        }
        // Captured once so landing, BackToNormal and the other resets can snap the body and sprite
        // back to their starting offsets.
        playerPos = player.transform.localPosition;
        defautPos = boy_runner.transform.localPosition;
    }

    public void jump () {
        // Jumps are refused in the air (flag false) and during supermode.
        if (flag == true && Singleton<GameManager>.Instance.isSuperManMode == false) {
            characterAnimator.SetTrigger("jump");
            playerRigid.AddForce(Vector2.up * 550);
            // Frees Y so the body can rise; a Floor or platform trigger freezes everything again
            // on landing.
            playerRigid.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
            // Blocks a second jump until a Floor or platform contact sets flag again.
            flag = false;
            Singleton<SoundManager>.Instance.StopOneShot();
            // Delays are in scaled time, so at a time scale of 0.5 this fires after 1.2 real
            // seconds.
            Invoke("RunningSound", 0.6f);
        }
    }

    public void RunningSound () {
        // Clears any other pending RunningSound call so the running clip starts only once.
        CancelInvoke("RunningSound");
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.running);
    }
    /// <summary>
    /// There is no flag check, so a slide can start mid-jump.
    /// </summary>
    public void Slide () {
        if (Singleton<GameManager>.Instance.isSuperManMode == false) {
            // Dropping the main and head colliders and enabling the ground collider gives a lower
            // hit box while the sprite sits at playerSlide.
            collision.GetComponent<BoxCollider2D>().enabled = false;
            headCollider.enabled = false;
            groundCollision.enabled = true;
            boy_runner.transform.localPosition = playerSlide;
            characterAnimator.SetTrigger("slide");
            Singleton<SoundManager>.Instance.StopOneShot();
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.slides);
            // BackToNormal undoes the slide after 0.8 s unless DeathByCollision or
            // AllCollisionTriggerOff cancels it first.
            Invoke("BackToNormal", 0.8f);
        }     
    }

    public void BackToNormal () {
        CancelInvoke("BackToNormal");
        // The running sound restarts even in supermode; only the collider and position restore
        // below are skipped there.
        Singleton<SoundManager>.Instance.StopOneShot();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.running);
        if (Singleton<GameManager>.Instance.isSuperManMode == false) {
            collision.GetComponent<BoxCollider2D>().enabled = true;
            characterAnimator.SetTrigger("running");
            // Snaps the body back to its captured start, which also undoes drift from a jump still
            // in progress.
            player.transform.localPosition = playerPos;
            boy_runner.transform.localPosition = defautPos;
            headCollider.enabled = true;
            groundCollision.enabled = false;
        }
    }

    /// <summary>
    /// A collider has one tag, so at most one of these branches runs per contact.
    /// </summary>
    void OnTriggerEnter2D (Collider2D collisionInfo) {
        if (collisionInfo.CompareTag("Floor")) {
            flag = true;
            playerRigid.constraints = RigidbodyConstraints2D.FreezeAll;
            // Floor landings re-centre the body on its start position.
            player.transform.localPosition = playerPos;
            characterAnimator.SetTrigger("down");
        }
        // Unlike Floor, the position is kept, so the runner stays at the platform's height.
        if (collisionInfo.CompareTag("platform")) {
            flag = true;
            playerRigid.constraints = RigidbodyConstraints2D.FreezeAll;
            characterAnimator.SetTrigger("down");
        }
        if (collisionInfo.CompareTag("poof")) {
            DeathByCollision();
        }
        if (collisionInfo.CompareTag("hit")) {
            // The hazard's collider is switched off so it cannot fire again during the death
            // sequence.
            collisionInfo.GetComponent<BoxCollider2D>().enabled = false;
            DeathByCollision();
        }
        if (collisionInfo.CompareTag("plantEat")) {
            // The tweened plant root is two levels above the collider that was hit.
            GameObject target = collisionInfo.gameObject.transform.parent.parent.gameObject;
            collisionInfo.GetComponent<BoxCollider2D>().enabled = false;
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.plantEat);
            // Parents the player to the plant so it moves with it; DeathByCollision below then
            // moves boy_runner to playerDead, replacing the plantEat offset set just before.
            player.transform.parent = collisionInfo.transform.parent;
            player.transform.localPosition = Vector3.zero;
            boy_runner.transform.localPosition = plantEat;
            player.GetComponent<Rigidbody2D>().gravityScale = 0;
            playerRigid.constraints = RigidbodyConstraints2D.FreezeAll;
            collisionInfo.transform.parent.GetComponent<SpriteAnimation>().enabled = false;
            DeathByCollision();
            // The root needs at least two TweenPosition components: the second is stopped and the
            // first replays from the current position.
            target.GetComponents<TweenPosition>()[1].enabled = false;
            target.GetComponents<TweenPosition>()[0].from = target.transform.localPosition;
            target.GetComponents<TweenPosition>()[0].PlayForward();
        }
        if (collisionInfo.CompareTag("flyAway")) {
            playerRigid.constraints = RigidbodyConstraints2D.FreezeAll;
            characterAnimator.SetTrigger("fly");
            AllCollisionTriggerOff();
            // The player becomes a child of the fly-away object and rides its tweens at local
            // (1,1,1) with gravity off.
            player.transform.parent = collisionInfo.transform;
            collisionInfo.GetComponent<BoxCollider2D>().enabled = false;
            player.transform.localPosition = Vector3.one;
            player.GetComponent<Rigidbody2D>().gravityScale = 0;
            PauseAllTweens();
            // Swaps the object's first position and scale tweens for its second ones, the position
            // tween starting from where the object is now.
            collisionInfo.GetComponents<TweenPosition>()[0].enabled = false ;
            collisionInfo.GetComponents<TweenScale>()[0].enabled = false;
            collisionInfo.GetComponents<TweenPosition>()[1].from = collisionInfo.transform.localPosition;
            collisionInfo.GetComponents<TweenPosition>()[1].enabled = true;
            collisionInfo.GetComponents<TweenScale>()[1].enabled = true;
            // This path skips DeathByCollision, so the jump and slide buttons stay visible until
            // the failed popup appears 2 s later.
            Invoke("RewardedPopUpEnable", 2);
        }
        if (collisionInfo.CompareTag("slow")) {
            buttonBoster.GetComponent<Image>().sprite = circularWorldScript.disableButtonBoster;
            buttonBoster.GetComponent<SpriteButton>().enabled = false;
            // Halves game speed; this class does not set it back.
            Time.timeScale = 0.5f;
        }
        if (collisionInfo.CompareTag("door")) {
            PauseAllTweens();
            buttonBoster.GetComponent<Image>().sprite = circularWorldScript.disableButtonBoster;
            buttonBoster.GetComponent<SpriteButton>().enabled = false;
            // The animator is frozen but Time.timeScale is not, so the 0.5 s delay still runs at
            // the current scale.
            characterAnimator.speed = 0;
            Invoke("LevelSucessEnable", 0.5f);
        }
        if (collisionInfo.CompareTag("coin")) {
            Debug.Log("hit with coin ");
            // Blocks jumping, though OnTriggerStay2D sets flag again on the next physics step if
            // the runner is still touching a Floor or platform.
            flag = false;
            collisionInfo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            collisionInfo.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.keySound);
            // The coin needs a child named "flame" with a TweenScale.
            collisionInfo.gameObject.transform.Find("flame").gameObject.GetComponent<TweenScale>().PlayForward();     
        }
    }

    /// <summary>
    /// Runs every physics step during an overlap, so flag keeps matching the surface under the
    /// runner.
    /// </summary>
    void OnTriggerStay2D (Collider2D collisionInfo) {
        if (collisionInfo.CompareTag("poof")) {
            flag = false;
        }
        else if (collisionInfo.CompareTag("hit")) {
            flag = false;    
        }
        else if (collisionInfo.CompareTag("Floor") || collisionInfo.CompareTag("platform")) {
            flag = true;
        }
    }

    void OnTriggerExit2D (Collider2D collisionInfo) {
        if (collisionInfo.CompareTag("Floor")) {
            flag = false;
            // Releasing Y lets gravity pull the runner off a ledge; re-entering a surface freezes
            // it again.
            playerRigid.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        }

        if (collisionInfo.CompareTag("platform")) {
            flag = false;
            playerRigid.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        }
    }

    public void PauseAllTweens () {
        // Stops every pending Invoke on the world script as well as the rotation tweens.
        circularWorldScript.CancelInvoke();
        foreach (TweenRotation tween in tweens) {
            tween.enabled = false;
        }
        // This method sets isPause to false, and UnpauseAllTweens sets it to true.
        Singleton<GameManager>.Instance.isPause = false;
    }

    public void UnpauseAllTweens () {
        foreach (TweenRotation tween in tweens) {
            tween.enabled = true;
        }
        Singleton<GameManager>.Instance.isPause = true;
    }

    public void DeathByCollision () {
        // Cancels every pending Invoke on this behaviour, including RunningSound and a slide's
        // BackToNormal, so none can undo the death state.
        CancelInvoke();
        CancelInvoke("BackToNormal");
        circularWorldScript.buttonJump.SetActive(false);
        circularWorldScript.buttonSlide.SetActive(false);
        Singleton<SoundManager>.Instance.StopOneShot();
        Singleton<GameManager>.Instance.isSound = false;
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.hit);
        // A missing "Vibration" key reads as 0, which vibrates.
        if (PlayerPrefs.GetInt("Vibration") == 0)
           Handheld.Vibrate();
        
        AllCollisionTriggerOff();
        boy_runner.transform.localPosition = playerDead;
        PauseAllTweens();
        playerRigid.constraints = RigidbodyConstraints2D.FreezeAll;
        playerRigid.gravityScale = 0;
        // headProgress must carry at least three TweenPosition components.
        headProgress.GetComponents<TweenPosition>()[0].enabled = false;
        headProgress.GetComponents<TweenPosition>()[1].enabled = false;
        headProgress.GetComponents<TweenPosition>()[2].enabled = false;
        buttonBoster.GetComponent<SpriteButton>().enabled = false;
        buttonBoster.GetComponent<Image>().sprite = disableButtonBoster;
        // Invoke delays are in scaled time, so at 0.65 the whirlpool sound fires after about 0.31
        // s and the popup after about 3.08 s of real time.
        Time.timeScale = 0.65f;
        characterAnimator.SetTrigger("deathByCollision");
        player.transform.Find("vortex").gameObject.SetActive(true);
        boy_runner.GetComponent<TweenScale>().PlayForward();
        Invoke("WhirPoolSound", 0.2f);
        Invoke("RewardedPopUpEnable", 2);
    }

    public void WhirPoolSound () {
        CancelInvoke("WhirPoolSound");
        Singleton<SoundManager>.Instance.StopOneShot();
        Singleton<SoundManager>.Instance.StopBgs();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.whirPool);
    }

    /// <summary>
    /// Cancels a pending slide recovery first, so BackToNormal cannot re-enable the colliders this
    /// turns off.
    /// </summary>
    public void AllCollisionTriggerOff () {
        CancelInvoke("BackToNormal");
        collision.GetComponent<BoxCollider2D>().enabled = false;
        groundCollision.GetComponent<BoxCollider2D>().enabled = false;
        // The head collider stays enabled but becomes solid, so it no longer raises trigger
        // events.
        headCollider.GetComponent<BoxCollider2D>().isTrigger = false;
        bodyCollider.GetComponent<BoxCollider2D>().enabled = false;
    }

    /// <summary>
    /// Reverses AllCollisionTriggerOff and puts the runner back into a running state with gravity
    /// 2.5 and jumping allowed; unlike BackToNormal, it leaves the ground collider on.
    /// </summary>
    public void AllCollisionTriggerOn () {
        collision.GetComponent<BoxCollider2D>().enabled = true;
        groundCollision.GetComponent<BoxCollider2D>().enabled = true;
        headCollider.GetComponent<BoxCollider2D>().isTrigger = true;
        bodyCollider.GetComponent<BoxCollider2D>().enabled = true;
        player.transform.localPosition = playerPos;
        boy_runner.transform.localPosition = new Vector3 (0, 0.63f, 0);
        playerRigid.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        playerRigid.gravityScale = 2.5f;
        characterAnimator.SetTrigger("running");
        flag = true;
    }

    public void SuperManTrue () {
        // isSuperMan is consumed here, so each set of the flag grants one activation;
        // isSuperManMode then blocks jump, slide and BackToNormal's restore.
        if (Singleton<GameManager>.Instance.isSuperMan == true) {
            Time.timeScale = 2f;
            Singleton<GameManager>.Instance.isSuperMan = false;
            Singleton<GameManager>.Instance.isSuperManMode = true;
            AllCollisionTriggerOff();
            if (PlayerPrefs.GetInt("Gender") == 0) {
                // Subtracts 10 without a floor check; the button is only enabled above 10, so 13
                // keys becomes 3.
                PlayerPrefs.SetInt("KeyCountBoy", PlayerPrefs.GetInt("KeyCountBoy") - 10);
                PlayerPrefs.Save();
                keyHit.text = "" + PlayerPrefs.GetInt("KeyCountBoy");
            }
            else {
                PlayerPrefs.SetInt("KeyCountGirl", PlayerPrefs.GetInt("KeyCountGirl") - 10);
                PlayerPrefs.Save();
                keyHit.text = "" + PlayerPrefs.GetInt("KeyCountGirl");
            }

            moveCount.GetComponent<TweenPosition>().ResetAndPlay();
            moveCount.GetComponent<TweenScale>().ResetAndPlay();
            
            Singleton<SoundManager>.Instance.StopOneShot();
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.booster);
            player.transform.localPosition = playerPos;
            // The sprite floats at this offset with the "Flying" child shown, while the body is
            // frozen and weightless.
            boy_runner.transform.localPosition = new Vector3 (0, 1.68f, 0);
            boy_runner.transform.Find("Flying").gameObject.SetActive(true);
            playerRigid.constraints = RigidbodyConstraints2D.FreezeAll;
            playerRigid.gravityScale = 0;
            characterAnimator.SetTrigger("superMan");
        }
    }

    /// <summary>
    /// Reached from RewardedPopUpEnable after a death or a fly-away capture.
    /// </summary>
    public void LevelFailedEnable () {
        Singleton<SoundManager>.Instance.StopOneShot();
        Singleton<SoundManager>.Instance.StopOneShotLooper();
        Singleton<GameManager>.Instance.isSound = false;
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.failed);
        buttonBoster.SetActive (false);
        buttonPause.SetActive (false);
        levelFailedPopUp.SetActive (true);
    }

    public void RewardedPopUpEnable () {
        // Removes any other pending copy, such as a second schedule from a fly-away followed by a
        // death.
        CancelInvoke("RewardedPopUpEnable");
        LevelFailedEnable();
    }

    public void LevelSucessEnable () {
        // Advances the selected gender's level by one step up to 6; for example, boyLevel 2
        // becomes 3, and 6 or any value outside 0 to 5 is left as it is.
        if (PlayerPrefs.GetInt("Gender") == 0) {
            if (PlayerPrefs.GetInt("boyLevel") == 0) {
                PlayerPrefs.SetInt("boyLevel", 1);
            }
            else if (PlayerPrefs.GetInt("boyLevel") == 1) {
                PlayerPrefs.SetInt("boyLevel", 2);
            }
            else if (PlayerPrefs.GetInt("boyLevel") == 2) {
                PlayerPrefs.SetInt("boyLevel", 3);
            }
            else if (PlayerPrefs.GetInt("boyLevel") == 3) {
                PlayerPrefs.SetInt("boyLevel", 4);
            }
            else if (PlayerPrefs.GetInt("boyLevel") == 4) {
                PlayerPrefs.SetInt("boyLevel", 5);
            }
            else if (PlayerPrefs.GetInt("boyLevel") == 5) {
                PlayerPrefs.SetInt("boyLevel", 6);
            }
            else if (PlayerPrefs.GetInt("boyLevel") == 6) {
            }
        }
        else {
            if (PlayerPrefs.GetInt("girlLevel") == 0) {
                PlayerPrefs.SetInt("girlLevel", 1);
            }
            else if (PlayerPrefs.GetInt("girlLevel") == 1) {
                PlayerPrefs.SetInt("girlLevel", 2);
            }
            else if (PlayerPrefs.GetInt("girlLevel") == 2) {
                PlayerPrefs.SetInt("girlLevel", 3);
            }
            else if (PlayerPrefs.GetInt("girlLevel") == 3) {
                PlayerPrefs.SetInt("girlLevel", 4);
            }
            else if (PlayerPrefs.GetInt("girlLevel") == 4) {
                PlayerPrefs.SetInt("girlLevel", 5);
            }
            else if (PlayerPrefs.GetInt("girlLevel") == 5) {
                PlayerPrefs.SetInt("girlLevel", 6);
            }
            else if (PlayerPrefs.GetInt("girlLevel") == 6) {
            }
            PlayerPrefs.Save();
        }
        Singleton<SoundManager>.Instance.StopOneShot();
        Singleton<SoundManager>.Instance.StopOneShotLooper();
        Singleton<GameManager>.Instance.isSound = false;
        Singleton<SoundManager>.Instance.StopBgs();
        // Plays the failed clip now, and wakeUpSucess plays the success clip 1.5 s later.
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.failed);
        Invoke("wakeUpSucess", 1.5f);
        buttonBoster.SetActive (false);
        buttonPause.SetActive (false);
        levelSucessfulPopUp.SetActive (true);
        // Saves the boy branch's change; the girl branch has already saved inside its block.
        PlayerPrefs.Save();
    }

    public void wakeUpSucess () {
        CancelInvoke("wakeUpSucess");
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.sucess);
    }

    /// <summary>
    /// Adds one key, for example 10 to 11, which enables the booster only when
    /// GameManager.stopBoster is also true.
    /// </summary>
    public void UpdateKeyCount () {
        if (PlayerPrefs.GetInt("Gender") == 0) {
            PlayerPrefs.SetInt("KeyCountBoy", PlayerPrefs.GetInt("KeyCountBoy") + 1);
            PlayerPrefs.Save();
            keyHit.text = "" + PlayerPrefs.GetInt("KeyCountBoy");
            if ((PlayerPrefs.GetInt("KeyCountBoy") > 10) && (Singleton<GameManager>.Instance.stopBoster == true)) {
                buttonBoster.GetComponent<Image>().sprite = circularWorldScript.enableButtonBoster;
                buttonBoster.GetComponent<SpriteButton>().enabled = true;
            }
            else {
                buttonBoster.GetComponent<Image>().sprite = circularWorldScript.disableButtonBoster;
                buttonBoster.GetComponent<SpriteButton>().enabled = false;
            }
        }
        else {
            PlayerPrefs.SetInt("KeyCountGirl", PlayerPrefs.GetInt("KeyCountGirl") + 1);
            PlayerPrefs.Save();
            keyHit.text = "" + PlayerPrefs.GetInt("KeyCountGirl");
            if ((PlayerPrefs.GetInt("KeyCountGirl") > 10) && (Singleton<GameManager>.Instance.stopBoster == true)) {
                buttonBoster.GetComponent<Image>().sprite = circularWorldScript.enableButtonBoster;
                buttonBoster.GetComponent<SpriteButton>().enabled = true;
            }
            else {
                buttonBoster.GetComponent<Image>().sprite = circularWorldScript.disableButtonBoster;
                buttonBoster.GetComponent<SpriteButton>().enabled = false;
            }   
        } 
    }
}
