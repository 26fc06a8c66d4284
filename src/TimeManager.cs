/*
 * Runs a day/night cycle. Update advances a timer and sweeps a clock hand 180 degrees per phase.
 * It tints a 2D light from the first half of a gradient by day and the second half by night. At
 * each switch it fires OnNightStart or OnDayStart and plays a sound, and at dawn it increments
 * dayNumber. Input can toggle a pause through timeScale, and IncreaseStage can raise dayNumber to
 * a per-stage minimum that DifficultyManager reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;

public class TimeManager : MonoBehaviour
{
   public static TimeManager Instance;
     
   [SerializeField] private Transform clockHand;
   [SerializeField] private Gradient  lightColor;
   [SerializeField] private Light2D   light;
   
   [SerializeField] private float dayDuration   = 40f;
   [SerializeField] private float nightDuration = 40f;

   public UnityEvent OnDayStart;
   public UnityEvent OnNightStart;

   private bool       isDay = true;
   
   private GameInputs _input;

   public int                 stageNumber;
   public int                 dayNumber;
   
   public List<int>           StageDayJumps = new();

   private float              cycleTimer;

   void Awake()
   {
      // The first instance wins; later ones return before creating inputs, which is why OnEnable
      // and OnDisable use null-conditional calls.
      if (Instance)
      {
         Destroy(gameObject);
         return;
      }

      _input = new GameInputs();
      _input.Map.SwapTime.performed += _ => { SwapTime(); };
      Instance = this;
   }

   private void SwapTime()
   {
      // Toggle: any positive scale, including a speed from ChangeSpeed, becomes 0, and resuming
      // always sets 1, not the earlier speed.
      if (Time.timeScale > 0f)
      {
         Time.timeScale = 0f;
      }
      else
      {
         Time.timeScale = 1f;
      }
   }

   void OnEnable()
   {
      _input?.Enable();
   }

   void OnDisable()
   {
      _input?.Disable();
   }

   void UpdateLight(float gradientAmount)
   {
      light.color = lightColor.Evaluate(gradientAmount);
   }

   public void ChangeSpeed(float speed)
   {
      Time.timeScale = speed;
   }

   public void IncreaseStage()
   {
      // Example: StageDayJumps [3, 7], stageNumber 0, dayNumber 1 gives dayNumber 3 and stage 1;
      // dayNumber never moves back, and past the list's end only stageNumber grows.
      if (StageDayJumps.Count > 0 && StageDayJumps.Count > stageNumber)
      {
         dayNumber = Math.Max(StageDayJumps[stageNumber], dayNumber);
      }
      stageNumber++;
   }

   void Update()
   {
      // deltaTime is scaled by timeScale, so pausing also freezes the cycle.
      cycleTimer += Time.deltaTime;
      
      if (isDay)
      {
         var alpha = cycleTimer / dayDuration;
         // The day sweeps -90 to 90 and the angle is negated so the hand turns clockwise; 20 s
         // into a 40 s day the angle is 0.
         float angle = Mathf.Lerp(-90, 90, alpha);
         clockHand.localRotation = Quaternion.Euler(0, 0, -angle);
         UpdateLight(alpha * 0.5f);

         if (alpha >= 1)
         {
            // The timer resets to zero and drops the overshoot, so each phase runs up to one frame
            // long.
            cycleTimer = 0;
            isDay = false;

            OnNightStart?.Invoke();
            AudioManager.ActiveInstance.Play("cardShuffle");
            Debug.Log("Night start");
         }
      }
      else
      {
         var alpha = cycleTimer / nightDuration;
         float angle = Mathf.Lerp(90, 270, alpha);
         clockHand.localRotation = Quaternion.Euler(0, 0, -angle);
         UpdateLight(0.5f  + alpha * 0.5f);
         
         if (alpha >= 1)
         {
            cycleTimer = 0;
            isDay = true;

            AudioManager.ActiveInstance.Play("cardShuffle");
            OnDayStart?.Invoke();
            Debug.Log("Day start.");
            // This runs after OnDayStart, so its listeners still see the previous day's number.
            dayNumber++;
         }
      }
   }
}
