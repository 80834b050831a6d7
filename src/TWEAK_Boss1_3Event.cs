/*
 * Drives a six-legged boss's walking, its animation-event sound and particle cues, and its six
 * rocket turrets. StartWalk and StopWalk swap the per-frame state delegate that Update invokes.
 * Walking therefore runs as a frame-counted loop that plays footstep sounds in turn and puffs dust
 * at whichever leg sits lowest. The public event methods play single sounds and effects. The
 * shooting methods fire weapons three to six plus the two inherited from the base class. Sounds
 * must be registered in InitSounds before any of them are played by name.
 */
using System;
using UnityEngine;

public class TWEAK_Boss1_3Event : TWEAK_BossEvent
{
    public AI_Weapon scrptWeapon3 = null;
    public AI_Weapon scrptWeapon4 = null;
    public AI_Weapon scrptWeapon5 = null;
    public AI_Weapon scrptWeapon6 = null;

    public string[] sSoundsFootStep;
    public string sSoundLand;
    public string sSoundMoveHead;
    
    public string sSoundVerrinLeft;
    public string sSoundVerrinRight;
    public string sSoundJump;

    /// <summary>
    /// Number of footstep sounds, cached in InitSounds; WalkLoop and the leg events keep their
    /// indices into the footstep array below it.
    /// </summary>
    private int iNbSoundStep;

    public GST_Particle.eParticles eParticleStep;
    public GST_Particle.eParticles eParticleLand;
    public GST_Particle.eParticles eParticleJump;

    public Transform trsfLeg1L;
    public Transform trsfLeg1R;
    public Transform trsfLeg2L;
    public Transform trsfLeg2R;
    public Transform trsfLeg3L;
    public Transform trsfLeg3R;

    public Transform trsfCockpit;

    /// <summary>
    /// Current state, run once per frame by Update; Start sets it to Idle, and StartWalk and
    /// StopWalk switch it.
    /// </summary>
    private FState StateMethod;

    /// <summary>
    /// Frame counters: WalkLoop adds one per Update call, so these delays are measured in frames,
    /// not seconds.
    /// </summary>
    private float fNextWalkTime;
    private float fCurrentWalkTime;
    /// <summary>
    /// Index of the next footstep sound in WalkLoop; wraps to 0 after the last one.
    /// </summary>
    private int iLastStep;
    private int iMinFramesDelay;
    private int iMaxFramesDelay;

	public Transform trsfPivotBottom;

    private delegate void FState();

    public override void Start()
    {
        base.Start();

        StateMethod = Idle;
    }

    protected override void InitSounds()
    {
        scrptSound.CreateSoundInMap(gameObject, sSoundLand, false, 0.9f);
        scrptSound.CreateSoundInMap(gameObject, sSoundMoveHead, false, 0.9f);
        scrptSound.CreateSoundInMap(gameObject, sSoundVerrinLeft, false, 0.9f);
        scrptSound.CreateSoundInMap(gameObject, sSoundVerrinRight, false, 0.9f);
        scrptSound.CreateSoundInMap(gameObject, sSoundJump, false, 0.9f);

        // Footstep sounds get the quieter 0.65 setting, the other sounds 0.9.
        iNbSoundStep = sSoundsFootStep.Length;

        for (int iSound = 0; iSound < iNbSoundStep; iSound++)
            scrptSound.CreateSoundInMap(gameObject, sSoundsFootStep[iSound], false, 0.65f);
    }

    #region State Machine
    private void Idle()
    {

    }

    /// <summary>
    /// Runs each frame while walking. StartWalk resets fNextWalkTime to 0, so the first step fires
    /// on the first frame, once the counter reaches 1 &gt;= 0.
    /// </summary>
    private void WalkLoop()
    {
        fCurrentWalkTime++;

        if (fCurrentWalkTime >= fNextWalkTime)
        {
            fCurrentWalkTime = 0;
            // The integer overload of Random.Range excludes the maximum: for min 5 and max 15 the
            // next gap is 5 to 14 frames.
            fNextWalkTime = Mathf.Round(UnityEngine.Random.Range(iMinFramesDelay, iMaxFramesDelay));
            
            scrptSound.PlaySoundOneShot(sSoundsFootStep[iLastStep]);
            
            iLastStep++;
            
            // With three footstep sounds the order is 0, 1, 2, 0, and so on.
            if (iLastStep > iNbSoundStep - 1)
                iLastStep = 0;

            // Dust goes at the lowest leg, taken as the one touching the ground.
            Transform trsfLeg = GetLowestLeg();
            gstParticle.CreateParticle(eParticleStep, trsfLeg.position);
        }
    }
    #endregion

    /// <summary>
    /// Returns the leg with the smallest world y. On a tie the first in array order wins (left legs
    /// 1 to 3, then right), since only a strictly lower y replaces the current pick.
    /// </summary>
    private Transform GetLowestLeg()
    {
        float fHeight = float.MaxValue;
        Transform trsfLowestLeg = null;

        Transform[] lLeg = new Transform[]{ trsfLeg1L, trsfLeg2L, trsfLeg3L, trsfLeg1R, trsfLeg2R, trsfLeg3R };

        foreach (Transform trsfLeg in lLeg)
        {
            if (trsfLeg.position.y < fHeight)
            {
                fHeight = trsfLeg.position.y;
                trsfLowestLeg = trsfLeg;
            }
        }

        return trsfLowestLeg;
    }
    #region Update
    private void Update()
    {
        if (StateMethod != null)
            StateMethod();
    }

    /// <summary>
    /// The gap spans half the average on either side, using integer division: 10 gives 5 to 15, and
    /// 7 gives 7-3=4 to 10. Resetting the counters restarts the footstep cycle at the first sound.
    /// </summary>
    public void StartWalk(int _iAverageFramesDelay)
    {
        iMinFramesDelay = _iAverageFramesDelay - _iAverageFramesDelay / 2;
        iMaxFramesDelay = _iAverageFramesDelay + _iAverageFramesDelay / 2;

        iLastStep = 0;
        fCurrentWalkTime = 0;
        fNextWalkTime = 0;

        StateMethod = WalkLoop;
    }

    /// <summary>
    /// Only stops new steps; the counters keep their values until the next StartWalk resets them.
    /// </summary>
    public void StopWalk()
    {
        StateMethod = Idle;
    }
    #endregion

    #region Events
    public void Leg1L()
    {
        // Random.Range(0, iNbSoundStep) never returns iNbSoundStep, so the pick stays inside the
        // array.
        scrptSound.PlaySoundOneShot(sSoundsFootStep[UnityEngine.Random.Range(0, iNbSoundStep)]);
        
        gstParticle.CreateParticle(eParticleStep, trsfLeg1L.position);
    }

    public void Leg1R()
    {
        scrptSound.PlaySoundOneShot(sSoundsFootStep[UnityEngine.Random.Range(0, iNbSoundStep)]);
        
        gstParticle.CreateParticle(eParticleStep, trsfLeg1R.position);
    }

    public void Leg2L()
    {
        scrptSound.PlaySoundOneShot(sSoundsFootStep[UnityEngine.Random.Range(0, iNbSoundStep)]);

        gstParticle.CreateParticle(eParticleStep, trsfLeg2L.position);
    }

    public void Leg2R()
    {
        scrptSound.PlaySoundOneShot(sSoundsFootStep[UnityEngine.Random.Range(0, iNbSoundStep)]);

        gstParticle.CreateParticle(eParticleStep, trsfLeg2R.position);
    }

    public void Leg3L()
    {
        scrptSound.PlaySoundOneShot(sSoundsFootStep[UnityEngine.Random.Range(0, iNbSoundStep)]);

        gstParticle.CreateParticle(eParticleStep, trsfLeg3L.position);
    }

    public void Leg3R()
    {
        scrptSound.PlaySoundOneShot(sSoundsFootStep[UnityEngine.Random.Range(0, iNbSoundStep)]);

        gstParticle.CreateParticle(eParticleStep, trsfLeg3R.position);
    }

    /// <summary>
    /// Landing cue: one land sound, a camera shake and a dust puff at all six legs together.
    /// </summary>
    public void AllLegs()
    {
        scrptSound.PlaySoundOneShot(sSoundLand);

		scrptVariableStore.scrptCamera.ShakeCamera(0.7f, 0.5f);

        gstParticle.CreateParticle(eParticleStep, trsfLeg1L.position);
        gstParticle.CreateParticle(eParticleStep, trsfLeg1R.position);
        gstParticle.CreateParticle(eParticleStep, trsfLeg2L.position);
        gstParticle.CreateParticle(eParticleStep, trsfLeg2R.position);
        gstParticle.CreateParticle(eParticleStep, trsfLeg3L.position);
        gstParticle.CreateParticle(eParticleStep, trsfLeg3R.position);
    }

    public void VerrinLeft()
    {
        scrptSound.PlaySoundOneShot(sSoundVerrinLeft);
    }

    public void VerrinRight()
    {
        scrptSound.PlaySoundOneShot(sSoundVerrinRight);
    }

    public void MoveHead()
    {
        scrptSound.PlaySoundOneShot(sSoundMoveHead);
    }

    public void Jump()
    {
        scrptSound.PlaySoundOneShot(sSoundJump);
    }
    #endregion

    #region Actions

    /// <summary>
    /// Fires each of the six turrets once, skipping unassigned ones.
    /// </summary>
    public void ShootRocketAll()
    {
        Shoot1L();
        Shoot1R();
        Shoot2L();
        Shoot2R();
        Shoot3L();
        Shoot3R();
    }

    public void Shoot1L()
    {
        if (scrptWeapon3 != null)
            scrptWeapon3.FireOnce(20);
    }

    public void Shoot1R()
    {
        if (scrptWeapon4 != null)
            scrptWeapon4.FireOnce(20);
    }

    /// <summary>
    /// The middle pair uses the two inherited weapons, 1 and 2.
    /// </summary>
    public void Shoot2L()
    {
        if (scrptWeapon1 != null)
            scrptWeapon1.FireOnce(20);
    }

    public void Shoot2R()
    {
        if (scrptWeapon2 != null)
            scrptWeapon2.FireOnce(20);
    }

    public void Shoot3L()
    {
        if (scrptWeapon5 != null)
            scrptWeapon5.FireOnce(20);
    }

    public void Shoot3R()
    {
        if (scrptWeapon6 != null)
            scrptWeapon6.FireOnce(20);
    }

    /// <summary>
    /// Each rocket picks a turret at random with replacement, so one turret can fire several times.
    /// A null pick fires nothing, so fewer than iRockets rockets may leave. Zero or negative
    /// iRockets fires none.
    /// </summary>
    public void ShootRandom(int iRockets)
    {
        AI_Weapon[] lTurrets = new AI_Weapon[]{scrptWeapon1, scrptWeapon2, scrptWeapon3, scrptWeapon4, scrptWeapon5, scrptWeapon6};

        for (int iRocket = 0; iRocket < iRockets; iRocket++)
        {
            AI_Weapon scrptRandomTurret = lTurrets[UnityEngine.Random.Range(0, lTurrets.Length)];

            if (scrptRandomTurret != null)
                scrptRandomTurret.FireOnce(20);
        }
    }
    #endregion
}
