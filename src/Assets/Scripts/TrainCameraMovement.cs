using UnityEngine;
using UnityEngine.SceneManagement;
using SWS;

/// <summary>
/// Moves a camera between TrainCameraPath1 and TrainCameraPath2, one path per position, toggling X1
/// and X2 on each call.
/// </summary>
public class TrainCameraMovement : MonoBehaviour
{
    //Spline move ref to move the camera
    public splineMove moveRef;

    public PathManager pathContainer1;
    public PathManager pathContainer2;

    private bool Moving = false;
    private int CurrentCameraPosition = (int)Globals.CameraPostions.X1;

    //Change Cmera Position Method ..
    private void ChangeCameraPos()
    {
        if (CurrentCameraPosition == (int)Globals.CameraPostions.X1)
        {
            //Enable Autoo-Motion
            moveRef.moveToPath = true;

            //Change Path for Train2
            moveRef.SetPath(WaypointManager.Paths["TrainCameraPath2"]);

            //Change Speed
            moveRef.ChangeSpeed(4F);

            Moving = true;

            CurrentCameraPosition = (int)Globals.CameraPostions.X2;
        }
        else if (CurrentCameraPosition == (int)Globals.CameraPostions.X2)
        {
            //Enable Autoo-Motion
            moveRef.moveToPath = true;

            //Change Path for Train1
            moveRef.SetPath(WaypointManager.Paths["TrainCameraPath1"]);

            //Change Speed
            moveRef.ChangeSpeed(4F);

            Moving = true;

            CurrentCameraPosition = (int)Globals.CameraPostions.X1;
        }
    }//End of ChangeCameraPos

    public void Event0()
    {
        
    }

    //Used in Spline Move to Stop it via script
    public void Event1()
    {
        Moving = false;
        moveRef.ChangeSpeed(0);
    }

    
}
