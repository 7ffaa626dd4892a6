/*
 * Drives one flying enemy that claims shared cover points, hovers there, fires timed bursts at a
 * common target, and is parked and restored after its health runs out. While status is 1, Update
 * runs the attack cycle. After shootDuration, ReadyToShoot aims and opens a burst, ShootBullet
 * fires every shootDelay, and StopShoot ends the burst. After cpDuration, ChangePosition claims a
 * free cover point and MoveTowardsTarget flies there before attacking resumes. Movement and
 * Movement1 call each other through iTween completion callbacks to keep the bot drifting between
 * actions. ReduceHealth shrinks the health bar, and on death DestroyEnemy releases the point and,
 * three seconds later, calls ResetEnemy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class FlyingBots : MonoBehaviour
{
    public Texture2D[] textureArray;
    public Transform body;
    public AudioClip alertSound;
    public Transform pointLight;
    public Transform bulletSpawnPoint;
    public Transform bulletPrefab;
    /// <summary>
    /// Starting and maximum health; Start turns 0 into 1 so the bar-width division cannot divide by
    /// zero, and the value is copied into backUpHealth for ResetEnemy.
    /// </summary>
    public int enmHealth;
    int backUpHealth;
    public Transform blastEffect;
    public Transform healthBar;
    public int enmType;
    /// <summary>
    /// Shots per second during a burst; zero or a negative value falls back to one shot every 0.5
    /// s.
    /// </summary>
    public float bulletsPerSecond;

    [UnityEngine.HideInInspector]
    public Transform target;
    float speed;
    [UnityEngine.HideInInspector]
    public NavMeshAgent agent;
    float damagePerShoot;
    float actualWidth;
    float distance;
    float duration;
    GameObject plrCurrentPosition;
    float cpTimer;
    float cpDuration;

    /// <summary>
    /// 2 after Start and ResetEnemy, 1 while a burst fires, 0 between bursts; Update tries
    /// ChangePosition only at 0, so a bot must finish one burst before it first relocates.
    /// </summary>
    int shootFlag;
    float shootTimer;
    float shootDelay;
    [NonSerialized]
    public static int countAvailableFlyBots;
    float shootDuration;
    float actualSDur;
    float actualCDur;

    [HideInInspector]
    Vector3 attackPosition;
    [HideInInspector]
    public int status;

    /// <summary>
    /// At 1, Movement only turns the bot slightly; any other value makes it hop around
    /// attackPosition.
    /// </summary>
    int movementFlag = 1;
    GameObject destination;
    RaycastHit hit;
    Ray ray;
    /// <summary>
    /// Fraction of shootDelay the muzzle light stays on after a shot.
    /// </summary>
    float effectsDisplayTime = 0.2f;
    int playAlertSoundFlag = 1;
    public AudioClip hitClip;
    public Transform hitEffect;
    public virtual void Awake()
    {
        agent = GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
        speed = 4;
        healthBar.parent.active = false;
    }
    public virtual void Start()
    {
        destination = new GameObject("destination");
        plrCurrentPosition = new GameObject("PlrPos");
        destination.transform.parent = gameObject.transform;
        plrCurrentPosition.transform.parent = gameObject.transform;
        // Full bar width, restored by ResetEnemy and split per health point below.
        actualWidth = healthBar.localScale.x;
        if (enmHealth == 0)
        {
            enmHealth = 1;
            backUpHealth = enmHealth;
        }
        backUpHealth = enmHealth;
        // Bar width per health point: width 2 with health 4 gives 0.5, so after one point of
        // damage the bar is 1.5 wide.
        damagePerShoot = actualWidth / enmHealth;
        // The integer overload excludes the maximum, so this is 3 or 4 seconds.
        cpDuration = UnityEngine.Random.Range(3, 5);
        shootFlag = 2;
        shootDuration = UnityEngine.Random.Range(2.5f, 5.5f);
        movementFlag = 1;
        // For example, 4 bullets per second gives a 0.25 s gap between shots.
        shootDelay = (bulletsPerSecond <= 0) ? .5f : 1 / bulletsPerSecond;
        actualSDur = shootDuration;
        actualCDur = cpDuration;
        // Starts the idle tween loop; with shootFlag 2 and movementFlag 1 the bot only turns in
        // place.
        Movement();
        pointLight.gameObject.SetActive(false);

    }
    public virtual void Update()
    {
        if (GamePlay.playerStatus != PlayerStatus.deActived)
        {
            ray.origin = bulletSpawnPoint.position;
            ray.direction = bulletSpawnPoint.transform.TransformDirection(Vector3.forward);

            if (status == 1)
            {
                cpTimer += Time.deltaTime;
                shootTimer += Time.deltaTime;
                // The look tween restarts only when the player has actually moved, not every
                // frame.
                if (plrCurrentPosition.transform.position != GamePlay.player.transform.position)
                {
                    plrCurrentPosition.transform.position = GamePlay.player.transform.position;
                    iTween.LookTo(gameObject.transform.gameObject, iTween.Hash("looktarget", plrCurrentPosition.transform.position, "time", .1f, "easetype", iTween.EaseType.easeOutQuad));

                }
              
                // ChangePosition takes priority only between bursts; otherwise an expired
                // shootDuration opens a burst, and ReadyToShoot makes shootDuration huge so this
                // branch does not start it again on later frames.
                if (cpTimer > cpDuration && shootFlag == 0)
                    ChangePosition();
                else if (shootTimer > shootDuration)
                    StartCoroutine(ReadyToShoot());
                // ShootBullet resets shootTimer, so one bullet leaves at most every shootDelay
                // while shootFlag is 1.
                if (shootFlag == 1 && shootTimer >= shootDelay)
                    StartCoroutine(ShootBullet());
                // cpTimer is reset by each shot, so with shootDelay 0.25 the light goes off 0.05 s
                // after firing.
                if (cpTimer >= shootDelay * effectsDisplayTime)
                {

                    DisableEffects();
                }

            }
            else if (status == 2)
            {

            }
            // DestroyEnemy gives a dead bot this tag, so each frame its tweens stop and it is held
            // at a fixed rotation.
            if (transform.tag == "flyingBot_0")
            {
                iTween.Stop(transform.gameObject);
                transform.localEulerAngles = new Vector3(0, 180, 0);
            }
        }

    }
    public virtual void ReduceHealth(float damage)
    {
        // The cast drops any fraction: health 5 hit for 1.5 becomes 3.
        enmHealth = (int)(enmHealth - damage);
        // Only bots tagged flyingBot_1 show a bar and survive a hit; any other tag, or health at
        // or below zero, goes straight to destruction.
        if (enmHealth > 0 && tag == "flyingBot_1")
        {
            healthBar.parent.active = true;
            healthBar.localScale = new Vector3(damagePerShoot * enmHealth, healthBar.localScale.y, healthBar.localScale.z);

        }
        else
        {

            healthBar.parent.active = false;
            // Releases the claimed cover point for other bots; this needs target to have been set
            // by MoveTowardsTarget.
            target.tag = "empty";


            StartCoroutine(DestroyEnemy());
        }
    }




    public virtual IEnumerator ReadyToShoot()
    {
        // Keeps Update from starting this coroutine again while the bot turns to the player.
        shootDuration = 99999999;
        iTween.Stop(transform.gameObject);
        plrCurrentPosition.transform.position = GamePlay.player.transform.position;
        iTween.LookTo(transform.gameObject, iTween.Hash("looktarget", plrCurrentPosition.transform.position, "time", 1, "easetype", iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(1);
        // A bot killed during a wait (status -1) goes no further, so the parked bot stays quiet.
        if (status == -1)
            yield break;
        // Firing is enabled only after the one-second turn has ended.
        shootFlag = 1;
        StartCoroutine(StopShoot());

    }
    public virtual IEnumerator StopShoot()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 1.5f));

        // shootFlag must be cleared before Movement runs, since Movement does nothing while it is
        // 1.
        shootFlag = 0;
        cpTimer = 0;
        // The integer overload adds 0 to 4 whole seconds to the base duration for the next burst.
        shootDuration = actualSDur + UnityEngine.Random.Range(0, 5);

        Movement();
    }
    public virtual IEnumerator ShootBullet()
    {
        shootTimer = 0;
        cpTimer = 0;
        pointLight.gameObject.SetActive(true);
        // Spawns the bullet at the spawn point with its rotation.
        Transform bullet = UnityEngine.Object.Instantiate(bulletPrefab, new Vector3(bulletSpawnPoint.position.x, bulletSpawnPoint.position.y, bulletSpawnPoint.position.z), Quaternion.Euler(bulletSpawnPoint.rotation.eulerAngles.x, bulletSpawnPoint.rotation.eulerAngles.y, bulletSpawnPoint.rotation.eulerAngles.z)) as Transform;
        // The shared bot target is copied into the child object so LookAt and MoveTo have a fixed
        // point.
        destination.transform.position = GamePlay.@delegate.botTarget.position;
        bullet.LookAt(destination.gameObject.transform);
        float dist = Vector3.Distance(bulletSpawnPoint.position, destination.transform.position);
        // This local speed is separate from the field of the same name; at 70 units per second a
        // target 35 units away takes 0.5 s.
        float speed = 70;
        float dur = dist / speed;
        iTween.MoveTo(bullet.gameObject, iTween.Hash("position", new Vector3(destination.transform.position.x, destination.transform.position.y, destination.transform.position.z), "time", dur, "easetype", iTween.EaseType.easeOutQuad));
        yield return new WaitForSeconds(dur - 0.01f);
        // The check skips bullets already destroyed during the flight.
        if (bullet != null)
        {
            bullet.GetComponent<Renderer>().enabled = false;

            bullet.GetComponent<Collider>().enabled = false;
        }

    }
    public virtual void ChangeTexture()
    {
        // The maximum is exclusive, so the index stays inside the array; an empty array makes the
        // lookup throw.
        int num = UnityEngine.Random.Range(0, textureArray.Length);
        body.GetComponent<Renderer>().material.mainTexture = textureArray[num];

    }

    public virtual IEnumerator MoveTowardsTarget(Transform trg)
    {
        // Set to 0 here and never back to 1, so only the first move of this component plays the
        // alert.
        if (playAlertSoundFlag == 1)
        {
            playAlertSoundFlag = 0;
            GamePlay.@delegate.audioSource.GetComponent<AudioSource>().PlayOneShot(alertSound);

        }
        status =2;
        movementFlag = 1;
        target = trg;
        distance = Vector3.Distance(transform.position, target.position);
        // Travel time grows with distance: 20 units takes 4 s.
        duration = distance / 5;
        iTween.MoveTo(transform.gameObject, iTween.Hash("position", target.position, "time", duration, "easetype", iTween.EaseType.easeOutQuad));
        yield return new WaitForSeconds(duration);
        // A bot destroyed during the flight must not turn back into an attacker.
        if (status == -1)
            yield break;
        iTween.Stop(transform.gameObject);
        plrCurrentPosition.transform.position = GamePlay.player.transform.position;
        iTween.LookTo(transform.gameObject, iTween.Hash("looktarget", plrCurrentPosition.transform.position, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
        yield return new WaitForSeconds(0.6f);
        if (status == -1)
            yield break;
        status = 1;
        cpTimer = 0;
        // Switches Movement from turning in place to hopping around the point just reached.
        movementFlag = 0;
        attackPosition = transform.position;
        Movement();



    }
    public virtual void DisableEffects()
    {

        pointLight.gameObject.SetActive(false);
    }

    public virtual IEnumerator DestroyEnemy()
    {
        GamePlay.@delegate.PlayBlastSound();
        // Stops new bursts while dead; ResetEnemy sets a fresh value.
        shootDuration = 99999999;
        // Ends the Movement loop and makes running coroutines stop at their next check.
        status = -1;
        Transform eff = UnityEngine.Object.Instantiate(blastEffect, transform.position, transform.localRotation) as Transform;
        transform.GetComponent<Collider>().enabled = false;
        transform.GetComponent<Renderer>().enabled = false;
        iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(0.025f, 0.02f, 0), "time", .1f));

        EnemyManager.@delegate.CountEnemiesKilled(3);

        // Keeps the hidden bot far from play while it waits to be reset.
        transform.position = new Vector3(-500, -500, -500);
        // Spawning of flying bots is paused for the three seconds until reset.
        EnemyManager.@delegate.spawnFlyBots = 0;
        target.tag = "empty";
        transform.gameObject.tag = "flyingBot_0";

        iTween.Stop(transform.gameObject);
        yield return new WaitForSeconds(3);
        // Stops again any tween started during the wait.
        iTween.Stop(transform.gameObject);
        ResetEnemy();
        EnemyManager.@delegate.spawnFlyBots = 1;
    }
  
    /// <summary>
    /// Restores health, bar width, collider and flags; status, renderer, tag and position are left
    /// as DestroyEnemy set them.
    /// </summary>
    public virtual void ResetEnemy()
    {
        pointLight.gameObject.SetActive(false);
        healthBar.localScale = new Vector3(actualWidth, healthBar.localScale.y, healthBar.localScale.z);
        movementFlag = 1;
        shootFlag = 2;
        enmHealth = backUpHealth;
        transform.GetComponent<Collider>().enabled = true;
        shootDuration = actualSDur + UnityEngine.Random.Range(0, 5);


    }
    public virtual void ChangePosition()
    {
        cpTimer = 0;
        status = 2;
        // Used as a marker: it stays 0 only if no free cover point is found.
        movementFlag = 0;
        iTween.Stop(transform.gameObject);

        // The first cover point tagged "empty" is claimed. If none is free, the bot keeps its
        // current point and goes back to attacking (status 1) until a later call claims one.
        for (int i = 0; i < EnemyManager.@delegate.flyingBotsCoverPointArray.Length; i++)
        {

            if (EnemyManager.@delegate.flyingBotsCoverPointArray[i].tag == "empty")
            {

                EnemyManager.@delegate.flyingBotsCoverPointArray[i].tag = "full";
                // Frees the old point before target is overwritten.
                target.tag = "empty";

                target = EnemyManager.@delegate.flyingBotsCoverPointArray[i];
                healthBar.parent.active = false;
                StartCoroutine(MoveTowardsTarget(target));

                movementFlag = 1;
                // The interval only grows, by 3 to 6 s per move, since cpDuration is never reset
                // here.
                cpDuration += UnityEngine.Random.Range(3, 7);



                break;


            }




        }
        // With no free point the bot resumes attacking at its current place.
        if (movementFlag == 0)
            status = 1;






    }




    public virtual void Movement()
    {
        float dur = 0.8f;

        if (status != -1)
        {
            // While moving between points the bot only turns: pitch by -5 to 11 degrees and yaw by
            // -20 to 19 degrees, using integer ranges.
            if (shootFlag != 1 && movementFlag == 1)
            {
                iTween.RotateTo(transform.gameObject, iTween.Hash("rotation", new Vector3(transform.localEulerAngles.x + UnityEngine.Random.Range(-5, 12), transform.localEulerAngles.y + UnityEngine.Random.Range(-20, 20), transform.localEulerAngles.z + UnityEngine.Random.Range(0, 0)), "time", dur, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "Movement1", "oncompletetarget", gameObject));

            }

            // At a cover point the bot hops to a spot up to two units sideways and half a unit in
            // height and depth from attackPosition; finishing the tween calls Movement1, which
            // calls Movement again, so the loop runs until shootFlag is 1 or status is -1.
            if (shootFlag != 1 && movementFlag != 1)
            {

                iTween.MoveTo(transform.gameObject, iTween.Hash("position", new Vector3(attackPosition.x + UnityEngine.Random.Range(-2, 2), attackPosition.y + UnityEngine.Random.Range(-0.5f, 0.5f), attackPosition.z + UnityEngine.Random.Range(-0.5f, 0.5f)), "time", dur, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "Movement1", "oncompletetarget", gameObject));

                iTween.RotateTo(transform.gameObject, iTween.Hash("rotation", new Vector3(transform.localEulerAngles.x + UnityEngine.Random.Range(-5, 12), transform.localEulerAngles.y + UnityEngine.Random.Range(-20, 20), transform.localEulerAngles.z + UnityEngine.Random.Range(-5, 5)), "time", dur, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "Movement1", "oncompletetarget", gameObject));


            }
        }


    }

    public virtual void Movement1()
    {
        float dur = 0.8f;
        if (status != -1)
        {
            if (shootFlag != 1 && movementFlag == 1)
            {
                iTween.RotateTo(transform.gameObject, iTween.Hash("rotation", new Vector3(transform.localEulerAngles.x + UnityEngine.Random.Range(-5, 12), transform.localEulerAngles.y + UnityEngine.Random.Range(-20, 20), transform.localEulerAngles.z + UnityEngine.Random.Range(0, 0)), "time", dur, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "Movement", "oncompletetarget", gameObject));

            }
            if (shootFlag != 1 && movementFlag != 1)
            {
                iTween.MoveTo(transform.gameObject, iTween.Hash("position", new Vector3(attackPosition.x + UnityEngine.Random.Range(-2, 2), attackPosition.y + UnityEngine.Random.Range(-0.5f, 0.5f), attackPosition.z + UnityEngine.Random.Range(-0.5f, 0.5f)), "time", dur, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "Movement", "oncompletetarget", gameObject));
                iTween.RotateTo(transform.gameObject, iTween.Hash("rotation", new Vector3(transform.localEulerAngles.x + UnityEngine.Random.Range(-5, 12), transform.localEulerAngles.y + UnityEngine.Random.Range(-20, 20), transform.localEulerAngles.z + UnityEngine.Random.Range(-5, 5)), "time", dur, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "Movement1", "oncompletetarget", gameObject));


            }
        }

    }
    public virtual void OnDestroy()
    {
        // Stops any tweens left on the object so their completion callbacks do not call back into
        // it.
        iTween.Stop(transform.gameObject);


    }

    public virtual void Main()
    {
    }
}
