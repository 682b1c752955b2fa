/*
 * Paces the object back and forth along its facing direction with iTween. Going records the
 * direction and Stop pauses movement. StopTurnCalled stops Update from starting a second turn
 * coroutine while one is running.
 */
using UnityEngine;
using System.Collections;

public class WalkingMan : MonoBehaviour {
    public Vector3 StartPos;
    public bool Going = true;
    public bool Stop;
    public float MaxDistance;
    public bool StopTurnCalled;

    void Awake() {
        Stop = false;
        Going = true;
        StopTurnCalled = false;
        StartPos = gameObject.transform.position;
    }

    void Update() {
        if(!Stop) {
            iTween.MoveUpdate(gameObject, iTween.Hash("position", gameObject.transform.position + gameObject.transform.forward * 0.05f, "islocal", false));
            if(Going) {
                // Going outward, the object turns once it is more than MaxDistance from StartPos.
                if(Vector3.Distance(StartPos, gameObject.transform.position) > MaxDistance && !StopTurnCalled) {
                    StartCoroutine(StopToTurn());
                }
            }
            else {
                // Coming back, it turns within 2 units of the start, so with MaxDistance 10 it
                // paces between about 2 and 10 units out.
                if(Vector3.Distance(StartPos, gameObject.transform.position) < 2.0f && !StopTurnCalled) {
                    StartCoroutine(StopToTurn());
                }
            }
        }
    }

    public IEnumerator StopToTurn() {
        StopTurnCalled = true;
        Stop = true;

        foreach(AnimationState clip in GetComponent<Animation>()) {
            if(clip.name.Contains("Idle") || clip.name.Contains("idle")) {
                GetComponent<Animation>().CrossFade(clip.name);
            }

        }

        // Walking stays paused for two seconds of idle animation before the 180-degree turn.
        yield return new WaitForSeconds(2);
        Turn();
        Stop = false;

        foreach(AnimationState clip in GetComponent<Animation>()) {
            if(clip.name.Contains("Walk") || clip.name.Contains("walk")) {
                GetComponent<Animation>().CrossFade(clip.name);
            }
        }
        GetComponent<Animation>().enabled = true;

        StopTurnCalled = false;
    }

    public void Turn() {
        gameObject.transform.Rotate(0, 180, 0);
        Going = !Going;
    }
}
