/*
 * Moves point p1 toward a target at p0 plus a rest offset, using a damped spring on x and y
 * separately. Nothing advances on its own: an owner starts motion with SetParams, SetP0 or SetP1,
 * calls Process every frame, and polls IsIdle or IsInsideNearRadius to see when p1 has settled.
 */
using UnityEngine;

public class clSpring2D : MonoBehaviour
{
    public enum SPRING_STATE
    {
        STATE_IDLE = 0,
        STATE_MOVING
    };

    public SPRING_STATE currentState;

    public float dampFactor = 0.8f;
    public float springForce = 2.0f;
    public float nearRadius = 0.2f;

    public Vector2 p0;
    public Vector2 p1;

    /// <summary>
    /// Offset from p0 to the rest point. It stays zero until SetParams supplies one, so the target
    /// set in Awake equals p0.
    /// </summary>
    private Vector2 restDist;
    private Vector2 pTarget;
    /// <summary>
    /// Per-axis carry-over that builds up each step and then decays by dampFactor. SetP0 and SetP1
    /// clear it; SetParams does not.
    /// </summary>
    private Vector2 energy;

    private float tolerance;
    private bool isNearRadius;

    void Awake()
    {
        currentState = SPRING_STATE.STATE_IDLE;
        pTarget = p0;
        restDist = new Vector2(0.0f, 0.0f);
        tolerance = 0.01f;
        energy = new Vector2(0.0f, 0.0f);
        isNearRadius = false;
    }

    public void Process()
    {
        float delta_time = Time.deltaTime;
        // While the game is paused Time.deltaTime is zero, so a nominal 60 fps step keeps the
        // spring moving. The cap below stops one long frame from throwing p1 far past the target.
        if(Time.timeScale == 0.0f)
            delta_time = 0.016f;

        if (delta_time > 0.10f)
            delta_time = 0.10f;

        if (currentState != SPRING_STATE.STATE_IDLE)
        {
          // X axis
          float force = (pTarget.x - p1.x) * (springForce);
          // Example with springForce 2, dampFactor 0.8, a gap of 1 and a 0.016 step: force 2,
          // energy 1.6, p1 moves 3.6 * 0.016 = 0.0576, then energy decays to 1.28.
          energy.x += force * dampFactor;
          p1.x += (force + energy.x) * delta_time;
          energy.x *= dampFactor;

          // Y axis
          force = (pTarget.y - p1.y) * (springForce);
          energy.y += force * dampFactor;
          p1.y += (force + energy.y) * delta_time;
          energy.y *= dampFactor;

          float dist = Vector2.Distance(pTarget, p1);
          isNearRadius = (dist < nearRadius);
          // Settling needs p1 to be close and both energies to be small; p1 is then snapped
          // exactly onto the target.
          if(dist <= tolerance && Mathf.Abs(energy.x) < tolerance && Mathf.Abs(energy.y) < tolerance)
          {
            p1.x = pTarget.x;
            p1.y = pTarget.y;
            energy = Vector2.zero;
            currentState = SPRING_STATE.STATE_IDLE;
          }
        }
    }

    public void SetParams( Vector2 p0_, Vector2 p1_, Vector2 restDist_, float dampFactor_, float springForce_, float tolerance_)
    {
        p0 = p0_;
        p1 = p1_;
        restDist = restDist_;
        dampFactor = dampFactor_;
        springForce = springForce_;
        tolerance = tolerance_;

        pTarget.x = p0.x + restDist.x;
        pTarget.y = p0.y + restDist.y;

        currentState = SPRING_STATE.STATE_MOVING;
    }

    public void SetP0( Vector2 p0_ )
    {
        p0 = p0_;
        pTarget.x = p0.x + restDist.x;
        pTarget.y = p0.y + restDist.y;

        energy = Vector2.zero;
        currentState = SPRING_STATE.STATE_MOVING;
    }

    public void SetP1(Vector2 p1_)
    {
        p1 = p1_;
        energy = Vector2.zero;

        currentState = SPRING_STATE.STATE_MOVING;
    }

    public bool IsIdle()
    {
        return currentState == SPRING_STATE.STATE_IDLE;
    }

    public bool IsInsideNearRadius()
    {
        return isNearRadius;
    }
}
