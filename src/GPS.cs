/*
 * Starts the device location service, waits up to twenty seconds for it to initialize, then stores
 * latitude and longitude as strings in static fields and refreshes them every five seconds.
 */
using System.Collections;
using UnityEngine;

public class GPS : MonoBehaviour
{

    public static string  Latitude="";

    public static string  Longitude="";

    private void Start()
    {
        StartCoroutine(LocationPollRoutine());

    }

    private void Update() { }

    private IEnumerator LocationPollRoutine() {
        if(Input.location.isEnabledByUser) {
            // Desired accuracy and update distance, both one metre.
            Input.location.Start(1f,1f);
            int secondsLeft = 20;
            while(Input.location.status==LocationServiceStatus.Initializing && secondsLeft>0) {
                yield return new WaitForSeconds(1f);
                secondsLeft--;
            }
            // If initialization ends only on the twentieth wait, secondsLeft is zero and no
            // reading is taken.
            if(secondsLeft>0 &&Input.location.status!=LocationServiceStatus.Failed) {
                Latitude = Input.location.lastData.latitude.ToString();
                Longitude = Input.location.lastData.longitude.ToString();
                StartCoroutine(LocationLogRoutine());
            }
        }}

    private IEnumerator LocationLogRoutine() {
        while(true) {
            yield return new WaitForSeconds(5f);
            // Ticks while the service is not Running keep the previous values.
            if(Input.location.status == LocationServiceStatus.Running) {
                Latitude = Input.location.lastData.latitude.ToString();
                Longitude = Input.location.lastData.longitude.ToString();
            }
            Debug.LogWarning("VO DAY ");
        }}
}
