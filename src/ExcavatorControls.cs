/*
 * Rotates three excavator joints a fixed step each frame, driven by three UI sliders, and keeps
 * each joint between a minimum and maximum angle. Update runs the body, arm and elbow steps in
 * that order. All three steps share one scratch angle field and one looping mechanical sound. The
 * elbow step runs last, so its start-or-stop decision on that sound is the one that holds at the
 * end of each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorControls : MonoBehaviour {
    [Header("Excavator Transforms")]
    public Transform Body_T;
    public Transform Arm_T;
    public Transform Elbow_T;
    [Header("Movement Ranges")]
    public float minBody;
    public float maxBody;
    public float minArm;
    public float maxArm;
    public float minElbow;
    public float maxElbow;
    [Header("Movement Speed")]
    public float Body_Speed;
    public float Arm_Speed;
    public float Elbow_Speed;
    [Header("UI Elements")]
    public Slider Body_Slider;
    public Slider Arm_Slider;
    public Slider Elbow_Slider;
    [Header("Excavator SFX")]
    public AudioSource MechanicalMove;

    /// <summary>
    /// Scratch value reused by all three movement methods and holding no state between them.
    /// </summary>
    float angle;
	
	void Update () {
        BodyMovement();
        ArmMovement();
        ElbowMovement();
	}

    void BodyMovement()
    {
        // Above 0.5 turns positive, below 0.5 turns negative; exactly 0.5 moves nothing and leaves
        // the sound untouched.
        if (Body_Slider.value > 0.5)
        {
            angle = Body_T.transform.localEulerAngles.y;
            // Euler angles read back in 0 to 360, so 350 becomes -10 for comparison with negative
            // limits.
            angle = (angle > 180) ? angle - 360 : angle;

            // The limit is checked before the step, so the angle can pass maxBody by up to one
            // Body_Speed step.
            if (angle < maxBody)
            {
                Body_T.localEulerAngles += new Vector3(0, Body_Speed, 0);

                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
        else if (Body_Slider.value < 0.5)
        {
            angle = Body_T.transform.localEulerAngles.y;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle > minBody)
            {
                Body_T.localEulerAngles -= new Vector3(0, Body_Speed, 0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
    }

    void ArmMovement()
    {
        // The arm follows the same pattern as the body but rotates about the local X axis.
        if (Arm_Slider.value > 0.5)
        {
            angle = Arm_T.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle < maxArm)
            {
                Arm_T.localEulerAngles += new Vector3(Arm_Speed, 0, 0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
        else if (Arm_Slider.value < 0.5)
        {
            angle = Arm_T.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle > minArm)
            {
                Arm_T.localEulerAngles -= new Vector3(Arm_Speed, 0, 0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
    }

    void ElbowMovement()
    {
        if (Elbow_Slider.value > 0.5)
        {
            angle = Elbow_T.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle < maxElbow)
            {
                Elbow_T.localEulerAngles += new Vector3(Elbow_Speed, 0, 0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
        else if (Elbow_Slider.value < 0.5)
        {
            angle = Elbow_T.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle > minElbow)
            {
                Elbow_T.localEulerAngles -= new Vector3(Elbow_Speed, 0, 0);

                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
    }

    /// <summary>
    /// True starts the sound only if it is idle, so repeated calls do not restart it every frame;
    /// false stops it, even if another joint started it earlier in the same frame.
    /// </summary>
    void PlayAudio(bool trigger)
    {
        if(trigger)
        {
            if(!MechanicalMove.isPlaying)
            {
                MechanicalMove.Play();
            }
        }
        else if(!trigger)
        {
            MechanicalMove.Stop();
        }
    }
}
