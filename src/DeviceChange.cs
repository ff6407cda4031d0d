/*
 * Keeps one persistent instance that polls the screen size every CheckDelay seconds. When the
 * width or height changes, it tells OnOrientationChange subscribers whether the screen is now
 * wider than tall. Start seeds the stored resolution before the polling loop compares against it.
 */
using System;
using System.Collections;
using UnityEngine;

public class DeviceChange : MonoBehaviour {

    public static DeviceChange current;

    public static float CheckDelay = 0.1f;

    private static bool isAlive = true;

    /// <summary>
    /// Static, so subscribing needs no instance and handlers survive scene loads.
    /// </summary>
    public static event Action<DeviceOrientation> OnOrientationChange {
        add {
            orientationHandlers += value;
        }
        remove {
            orientationHandlers -= value;
        }
    }

    private static Action<DeviceOrientation> orientationHandlers;
    private static Vector2 resolution;

    private void Awake() {
        // The first instance wins and persists across scenes, and any later copy destroys itself.
        if( current == null ) {
            current = this;
            DontDestroyOnLoad( gameObject );
        } else {
            Destroy( gameObject );
        }
    }

    private void Start() {
        resolution = new Vector2( Screen.width, Screen.height );
        StartCoroutine( CheckForChange() );
    }

    public DeviceOrientation GetOrientation() {
        resolution = new Vector2( Screen.width, Screen.height );
        // A width equal to the height counts as Portrait here.
        if( resolution.x > resolution.y ) {
            return DeviceOrientation.LandscapeLeft;
        } else {
            return DeviceOrientation.Portrait;
        }
    }

    IEnumerator CheckForChange() {
        while( isAlive ) {
            // A square size updates the stored resolution but fires no event.
            if( resolution.x != Screen.width || resolution.y != Screen.height ) {
                resolution = new Vector2( Screen.width, Screen.height );
                if( resolution.x > resolution.y ) {
                    if( orientationHandlers != null )
                        orientationHandlers.Invoke( DeviceOrientation.LandscapeLeft );
                } else if( resolution.y > resolution.x ) {
                    if( orientationHandlers != null )
                        orientationHandlers.Invoke( DeviceOrientation.Portrait );
                }
            }

            // WaitForSeconds uses scaled time, so polling pauses while Time.timeScale is 0.
            yield return new WaitForSeconds( CheckDelay );
        }

    }

    void OnDestroy() {
        if( current == this ) {
            // Static flag, so clearing it ends the polling loop.
            isAlive = false;
        }
    }

}
