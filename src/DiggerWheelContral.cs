/*
 * Scrolls the two track materials' main texture vertically in proportion to the car's speed, and
 * plays wheel particles that are in water. The scroll accumulates in offsettotal, whose direction
 * follows the sign of the front-left wheel's rpm. The Horizontal input axis decides which track
 * receives the offset, and a near-full turn gives one side the negated offset. Particle playback
 * reads the isInWater flag of a WaterTrigger on each particle's parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiggerWheelContral : MonoBehaviour
{

    public Material leftLvdais;
    public Material rightLvdais;
    public float offsetSpeed = 0.1f;
    public float weight = 0.01f;
    public float offsettotal = 0;
    public float carSpeed = 0;
    private RCCCarControllerV2 _rCCCarControllerV2;
    public List<ParticleSystem> particles;
    /// <summary>
    /// Fetches the RCCCarControllerV2 on this object on first read and caches it; the setter can
    /// substitute another controller.
    /// </summary>
    public RCCCarControllerV2 rCCCarControllerV2
    {
        get
        {
            if(_rCCCarControllerV2 == null)
            {
                _rCCCarControllerV2 = transform.GetComponent<RCCCarControllerV2>();
            }
            return _rCCCarControllerV2;
        }

        set
        {
            _rCCCarControllerV2 = value;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    public void stopParticles()
    {
        for (int i = 0; i < particles.Count; i++)
        {
            particles[i].Stop();
        }
    }

    public void startParticles()
    {
        for (int i = 0; i < particles.Count; i++)
        {
           // Each particle's parent must carry a WaterTrigger; only particles in water that are
           // not already playing are started, so calling this every frame does not restart them.
           if(particles[i].transform.parent.GetComponent<WaterTrigger>().isInWater && !particles[i].isPlaying)
            {
                particles[i].Play();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        carSpeed = rCCCarControllerV2.speed;
        if (carSpeed > 0)
        {
            // Example: speed 50 with weight 0.01 moves the offset by 0.5 each frame.
            offsetSpeed = carSpeed * weight;
            
                // The ±0.01 rpm dead zone treats a nearly still wheel as stopped: the offset stays
                // put and particles stop.
                if (rCCCarControllerV2.FrontLeftWheelCollider.rpm > 0.01f)
                {
                    offsettotal -= offsetSpeed;
                    startParticles();
                }
                else if (rCCCarControllerV2.FrontLeftWheelCollider.rpm < -0.01f)
                {
                    offsettotal += offsetSpeed;
                    startParticles();
                }
                else
                {
                    stopParticles();
                }
            

           
            

            float offsetVal = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
            // With no steering both tracks share offsettotal. Steering left always updates the
            // right track and, past -0.95, gives the left track the negated offset so it scrolls
            // the other way; steering right mirrors this. For moderate input the inner track keeps
            // its last offset.
            if (offsetVal == 0)
            {
                leftLvdais.SetTextureOffset("_MainTex", new Vector2(0, offsettotal));
                rightLvdais.SetTextureOffset("_MainTex", new Vector2(0, offsettotal));
            }
            else if (offsetVal < 0)
            {
                rightLvdais.SetTextureOffset("_MainTex", new Vector2(0, offsettotal));
                if (offsetVal < -0.95f)
                {
                    leftLvdais.SetTextureOffset("_MainTex", new Vector2(0, -offsettotal));
                }
            }
            else
            {
                leftLvdais.SetTextureOffset("_MainTex", new Vector2(0, offsettotal));
                if (offsetVal > 0.95f)
                {
                    rightLvdais.SetTextureOffset("_MainTex", new Vector2(0, -offsettotal));
                }
            }
            }
        else
        {
            // Speed of zero or below stops every particle and leaves both textures where they
            // were.
            stopParticles();
        }
        
    }
}
