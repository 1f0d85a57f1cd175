using UnityEngine;

public class SmothFollow : MonoBehaviour
{
    // The target we are following
    public Transform target;
    public float maxDistance;
    public float minDistance;
    
    private float wantedDistance;
    // The distance in the x-z plane to the target
    public float distance = 9.0f;
    // the height we want the camera to be above the target
    public float height = 2.0f;
    public float targetHeight = 1.0f;
    public float angle = 25.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public float distanceSpeed = 15.0f;
    
    private bool smoothMode;
    
    private Car car;
    
    public void ChangeDistance(float dist)
    {
        wantedDistance = dist;
    }
    
    void Start() 
    {
        wantedDistance = distance;
        if (target)
            car = target.GetComponent<Car>();
    }
        
    public void SetSmoothMode(bool on)
    {
        smoothMode = on;
    }
    
    /// <summary>
    /// Runs after movement so the camera follows the target's final position for the frame.
    /// </summary>
    void LateUpdate () 
    {    
        // Early out if we don't have a target
        if (!target)      
            return;
        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        if(smoothMode)
        {
            if(car)
            {
                 float speed = car.GetSpeed();
                 // Distance grows from minDistance at speed 0 to maxDistance at speed 13.5; e.g.
                 // min 5, max 10, speed 6.75 gives 7.5.
                 distance = minDistance + (maxDistance - minDistance) * speed / 13.5f;
            }

            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
       	
        }
        else
        {            
            // Damp the distance
            if (wantedDistance != distance)
            {
                // Steps toward wantedDistance at distanceSpeed per second.
                float sign = Mathf.Sign(wantedDistance - distance);
                distance += Time.deltaTime * distanceSpeed * sign;
                
                // Check if one frame pass pass
                if(sign != Mathf.Sign(wantedDistance - distance))
                {
                    distance = wantedDistance;
                }
            }
            currentRotationAngle = wantedRotationAngle;
        }
        // Height follows the target at once; heightDamping is not used here.
        currentHeight = wantedHeight;
        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler (angle, currentRotationAngle, 0);
      
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;
        // Always look at the target
        Vector3 lookTarget = target.transform.position;
        
        // The camera aims targetHeight above the wanted height instead of at the target's pivot.
        lookTarget.y = currentHeight + targetHeight;
        transform.LookAt (lookTarget); 
        
        
      
    }
}
