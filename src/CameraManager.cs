/*
 * Owns up to four split-screen cameras found by the Follow tag and hands them to players as they
 * join. Each request first rearranges the viewports for the new player count, then gives out the
 * first camera still marked free, together with a 1-based id. A second dictionary maps each player
 * to its camera. GetMyCamera and the follow swaps work only after AssignObjectToCamera has run for
 * that player.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour
{
    public int _availableLayer { get; set; }
    /// <summary>
    /// True while a camera has not yet been handed out.
    /// </summary>
    private Dictionary<GameObject, bool> _cameraDict;
    private Dictionary<GameObject, GameObject> _cameraDictWithGameObject;
    public static CameraManager Instance { get; private set;}

    /// <summary>
    /// Indexed directly by the layout methods and filled in the order FindGameObjectsWithTag
    /// returns the cameras.
    /// </summary>
    private GameObject[] _cameras;

    /// <summary>
    /// Number of cameras handed out so far, which is also the last id returned.
    /// </summary>
    private int _currentID = 0;

    private void Awake()
    {
        
        if(Instance != null && Instance != this)
        {
            Destroy(this);
        }
        else 
        {

            _cameras = new GameObject[4];
            int i = 0;
            Instance = this;
            _cameraDict = new Dictionary<GameObject, bool>();
            _cameraDictWithGameObject = new Dictionary<GameObject, GameObject>();
            var camList = GameObject.FindGameObjectsWithTag("Follow");
            // Raised by one for each camera handed out, so it is 7 after two players.
            _availableLayer = 5;
            foreach(var cm in camList)
            {

                
                _cameras[i] = cm;
                i++;
                _cameraDict.Add(cm, true);
            }
        }
    }

    public void SwapCameraForPlayer(GameObject player_one, GameObject player_two)
    {
       

        // Throws KeyNotFoundException if player_one has no assigned camera; ResetCameraForPlayer
        // undoes this.
        _cameraDictWithGameObject[player_one].GetComponent<CinemachineVirtualCamera>().Follow = player_two.transform.GetChild(0).transform;

        

    }

    public void ResetCameraForPlayer(GameObject player)
    {
        _cameraDictWithGameObject[player].GetComponent<CinemachineVirtualCamera>().Follow = player.transform.GetChild(0).transform;

    }

    public void AssignObjectToCamera(GameObject player, GameObject cam)
    {
        // Dictionary.Add throws if the same player is assigned twice.
        _cameraDictWithGameObject.Add(player, cam);
    }
    public (GameObject, int) getAvailableCamera()
    {
        // Picks the layout for the count after this request: with one camera already out, the
        // joining player makes two, so the two-player layout is applied. A first request changes
        // no viewport.
        switch (_currentID){

            case 1:
                ActivateTwoPlayerMode();
                break;

            case 2:
                ActivateThreePlayerMode();
                break;

            case 3:
                ActivateFourPlayerMode();
                break;

        }
        

    // The value is changed and the method returns at once, so the enumerator is not stepped again
    // after the change.
    foreach (var cameras in _cameraDict)
        {
            if (cameras.Value == true)
            {
                _cameraDict[cameras.Key] = false;
                _availableLayer++;
                return (cameras.Key, ++_currentID);
            }
        }

        // All cameras are taken; id 0 marks the failure.
        return (null, 0);
       
    }
    
    /// <summary>
    /// Viewport rects are clipped to the screen, so Rect(-0.5, -0.5, 1, 1) shows only the
    /// bottom-left quarter and Rect(0.5, -0.5, 1, 1) the bottom-right. Cameras 0 and 1 keep the top
    /// quarters from the three-player layout.
    /// </summary>
    private void ActivateFourPlayerMode()
    {
        _cameras[3].SetActive(true);

        _cameras[2].GetComponent<CanvasHolder>()._camera.rect = new Rect(-0.5f, -0.5f, 1, 1);
        _cameras[3].GetComponent<CanvasHolder>()._camera.rect = new Rect(0.5f, -0.5f, 1, 1);

        _cameras[2].GetComponent<CanvasHolder>()._canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        _cameras[3].GetComponent<CanvasHolder>()._canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;

    }
    private void ActivateThreePlayerMode()
    {
     
        // Camera 3 gets the same top-left quarter as camera 0 here.
        _cameras[3].GetComponent<CanvasHolder>()._camera.rect = new Rect(-0.5f,  0.5f, 1, 1);

        _cameras[0].GetComponent<CanvasHolder>()._camera.rect = new Rect(-0.5f, 0.5f, 1, 1);
        _cameras[1].GetComponent<CanvasHolder>()._camera.rect = new Rect(0.5f, 0.5f, 1, 1);
        // Rect(0, -0.5, 1, 1) keeps only the bottom half of the screen at full width for the third
        // player.
        _cameras[2].GetComponent<CanvasHolder>()._camera.rect = new Rect(0f, -0.5f, 1, 1);

        _cameras[2].GetComponent<CanvasHolder>()._canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;


    }

    /// <summary>
    /// Camera 0 takes the top half and camera 1 the bottom half, and each canvas's first child, the
    /// crosshair BindCamera reads, is scaled by 1.5.
    /// </summary>
    private void ActivateTwoPlayerMode()
    {
        _cameras[2].GetComponent<CanvasHolder>()._camera.rect = new Rect(0f, 0.5f, 1, 1);
        _cameras[3].GetComponent<CanvasHolder>()._camera.rect = new Rect(0f, 0.5f, 1, 1);
        _cameras[0].GetComponent<CanvasHolder>()._camera.rect = new Rect(0f, 0.5f, 1, 1);
        _cameras[1].GetComponent<CanvasHolder>()._camera.rect = new Rect(0f, -0.5f, 1, 1);

        _cameras[0].GetComponent<CanvasHolder>()._canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;

        _cameras[0].GetComponent<CanvasHolder>()._canvas.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);

        _cameras[1].GetComponent<CanvasHolder>()._canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;

        _cameras[1].GetComponent<CanvasHolder>()._canvas.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
        
        _cameras[0].GetComponent<CanvasHolder>()._camera.rect = new Rect(0f, 0.5f, 1, 1);
        _cameras[1].GetComponent<CanvasHolder>()._camera.rect = new Rect(0f, -0.5f, 1, 1);

    }

    public GameObject GetMyCamera(GameObject _player)
    {
        // Throws KeyNotFoundException for a player that was never assigned a camera.
        return _cameraDictWithGameObject[_player];
    }
}
