/*
 * Relays a flying boss's animation events to its take-off sound, a looping flight sound and two
 * weapons that fire on the enemy bullet layer. StopFire latches bCanFire to false. After that,
 * MainFire and SecondFire do nothing while the stop methods still work.
 */
using UnityEngine;

public class TWEAK_Boss2_1Event : TWEAK_BossEvent
{
    public string sSoundTakeOff;
    public string sSoundFlying;

    private int iBulletLayer;

    private UnityEngine.AudioSource flyingSound = null;

    /// <summary>
    /// Nothing in this class sets this back to true once StopFire clears it.
    /// </summary>
    private bool bCanFire = true;

    private void Start()
    {
        base.Start();

        iBulletLayer = LayerMask.NameToLayer("BulletEnemy");
    }

    protected override void InitSounds()
    {
        scrptSound.CreateSoundInMap(gameObject, sSoundTakeOff, false, 1.0f);
        // The flying sound is created looping and kept, so it can be started and stopped directly.
        flyingSound = scrptSound.CreateSoundInMap(gameObject, sSoundFlying, true, 1.0f);
    }

    #region Animation Events

    public void TakeOff()
    {
        scrptSound.PlaySoundOneShot(sSoundTakeOff);
    }

    public void LaunchStationnaryFlight()
    {
        flyingSound.Play();
    }

    public void Accelerate()
    {

    }

    public void MainFire()
    {
        if (scrptWeapon1 != null && bCanFire)
            scrptWeapon1.Fire(true, iBulletLayer);
    }

    public void StopMainFire()
    {
        if (scrptWeapon1 != null)
            scrptWeapon1.Fire(false, iBulletLayer);
    }

    public void SecondFire()
    {
        if (scrptWeapon2 != null && bCanFire)
            scrptWeapon2.Fire(true, iBulletLayer);
    }

    public void StopSecondFire()
    {
        if (scrptWeapon2 != null)
            scrptWeapon2.Fire(false, iBulletLayer);
    }
    #endregion

    public override void StopFire()
    {
        bCanFire = false;

        StopMainFire();
        StopSecondFire();
    }

    public override void StopSounds()
    {
        flyingSound.Stop();
    }
}
