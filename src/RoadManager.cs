/*
 * Builds a highway from prefab pieces chained end to end. Each new piece is placed at the position
 * and rotation of the previous piece's "NextPart" child. Start lays the first straight plus 25
 * more pieces when the highway type is selected, then moves the car and truck to SpawnPoint.
 * MakeRoadPiece chooses between a custom part, an emergency stop, tolls, a straight or a curve,
 * using counters and random rolls. CheckRoadPiece removes pieces left behind and adds one new
 * piece for each removal. CheckEvents sends named messages to "_Events" once each as the road
 * number passes set thresholds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RoadManager : MonoBehaviour
{
    /// <summary>
    /// Name of the piece passed to CheckEvents; pieces are named by number, so it must parse as an
    /// integer.
    /// </summary>
    public string CurrentRoad;
    [Header("Custom Events Caller")]
    public int[] CustomEvents;
    public string[] CustomEventsCall;
    public bool[] CustomEventsCallStatus;

    [Header("Custom Roads Parts")]
    public GameObject[] CustomParts;

    /// <summary>
    /// Holds RoadsId values as strings; a match at index k spawns CustomParts[k] in place of the
    /// usual piece.
    /// </summary>
    public List<string> CustomPartsInt = new List<string>();

    [Header("Roads Settings")]
    public GameObject StraightHighway;
    [Header("Roads Settings")]
    public GameObject LeftHighWay;
    [Header("Roads Settings")]
    public GameObject RightHighWay;
    [Header("Roads Settings")]
    public GameObject HighwayEntrance;
    [Header("Roads Settings")]
    public GameObject HighWayEmergencyStop;
    [Header("Roads Settings")]
    public GameObject HighWayTolls;


    /// <summary>
    /// Live pieces in creation order, with index 0 the oldest.
    /// </summary>
    public List<GameObject> Roads = new List<GameObject>();
    // the next position of our road piece
    private Vector3 roadPosition = Vector3.zero;
    // the next rotation of our road piece
    private Quaternion roadRotation = Quaternion.identity;

    public enum TypeOfRoads
    {
        Πολη, Επαρχιακος, Αυτοκινητοδρομος

    }

    public enum MainSeminars
    {
        Πολη, Επαρχιακος, ΑυτοκινητοδρομοςΟικολογικα, ΑυτοκινητοδρομοςΑμυντικα

    }

    /// <summary>
    /// This script recognize the type of road the player travelling and spawn according road piece on the way.
    /// </summary>
    public TypeOfRoads SelectedTypeOfRoad;
    public MainSeminars SelectedSeminar;

    public bool OnlyStraightRoad;
    // Setting the current road piece
    private GameObject CurrentRoadPiece;
    // counter to track how many piece straight pieces did we add to in order to add curves etc

    private int StraightsInARow;
    /// <summary>
    /// Pieces laid since the last emergency stop, which gates the next stop roll.
    /// </summary>
    private int StraightsWithoutStop;
    /// <summary>
    /// Pieces laid since the last toll, which gates the next toll roll.
    /// </summary>
    private int StraightsWithoutTolls;
    /// <summary>
    /// Number of pieces created so far. Each piece is named with the value after the increment, so
    /// the first piece is "1".
    /// </summary>
    public int RoadsId;

    /// <summary>
    /// Set in Start so other components, such as SafeDistance, can read the road and seminar
    /// settings.
    /// </summary>
    public static RoadManager MyRoad;

    public GameObject Car;
    public GameObject tRUCK;
    public GameObject SpawnPoint;

    /// <summary>
    /// Every threshold already reached whose message has not been sent fires now. For example, with
    /// thresholds {5, 20} and road "12", only the first fires, and the second fires later at road
    /// "20" or beyond. Convert.ToInt32 throws on text that is not numeric.
    /// </summary>
    public void CheckEvents(string SetNewRoad)
    {
        CurrentRoad = SetNewRoad;

        for (int i = 0; i < CustomEvents.Length; i++)
        {
            if (Convert.ToInt32(CurrentRoad) >= CustomEvents[i] && CustomEventsCallStatus[i] == false)
            {
                // SendMessage uses its default option here, which requires a receiver on
                // "_Events".
                GameObject.Find("_Events").SendMessage(CustomEventsCall[i]);
                CustomEventsCallStatus[i] = true;
            }
        }
    }
    public GameObject GetNextRoadPiece(GameObject currentRoad)
    {

        GameObject nextRoadPiece = null;

        if (currentRoad != null)
        {

            // IndexOf returns -1 for a piece that is not in the list, so the range check below
            // returns null.
            int currentIndex = Roads.IndexOf(currentRoad);

            // Returns null for the last piece in the list.
            if (currentIndex < Roads.Count - 1 && currentIndex > -1)
            {

                // if yes, return the next road piece

                nextRoadPiece = Roads[currentIndex + 1];

            }

        }

        return nextRoadPiece;

    }

    public GameObject GetPreviousRoadPiece(GameObject currentRoad)
    {

        GameObject nextRoadPiece = null;

        if (currentRoad != null)
        {

            int currentIndex = Roads.IndexOf(currentRoad);

            // Index 0 has no earlier piece, so it returns null.
            if (currentIndex < Roads.Count && currentIndex > 0)
            {

                // if yes, return the previous road piece

                nextRoadPiece = Roads[currentIndex - 1];

            }

        }

        return nextRoadPiece;

    }
    // Use this for initialization
    void Start()
    {
        MyRoad = this;

        // Pieces are only built for the highway type; the vehicles are moved to SpawnPoint
        // whatever the type.
        if(SelectedTypeOfRoad == TypeOfRoads.Αυτοκινητοδρομος)
        {
            // The first piece uses the StraightHighway prefab with the HighwayEntrance prefab's
            // rotation, placed at the origin.
            CurrentRoadPiece = Instantiate(StraightHighway, Vector3.zero, HighwayEntrance.transform.rotation) as GameObject;
            roadPosition = CurrentRoadPiece.transform.FindChild("NextPart").position;
            roadRotation = CurrentRoadPiece.transform.FindChild("NextPart").rotation;
            Roads.Add(CurrentRoadPiece);
            RoadsId++;
            CurrentRoadPiece.name = RoadsId.ToString();
            CurrentRoadPiece.transform.SetParent(transform, true);

            // Gives 26 pieces in total at start.
            for (int i = 0; i < 25; i++)
            {
                MakeRoadPiece();
            }
        }
        tRUCK.transform.position = SpawnPoint.transform.position;
        Car.transform.position = SpawnPoint.transform.position;

    }
    /// <summary>
    /// Checks the branches in order: custom part, emergency stop, tolls, then straight or curve.
    /// Random.Range with ints excludes the maximum, so each roll is 0 to 100 (101 values). For
    /// example, the stop needs more than 5 pieces without a stop and a roll of 91 to 100, and the
    /// tolls need more than 120 pieces without tolls and a roll of 21 to 100.
    /// </summary>
    public void MakeRoadPiece()
    {

        // The custom branch leaves all counters unchanged.
        if (CustomPartsInt.Contains(RoadsId.ToString()))
        {
            int PartIndex = CustomPartsInt.IndexOf(RoadsId.ToString());
            CurrentRoadPiece = Instantiate(CustomParts[PartIndex], roadPosition, roadRotation) as GameObject;
            roadPosition = CurrentRoadPiece.transform.FindChild("NextPart").position;
            roadRotation = CurrentRoadPiece.transform.FindChild("NextPart").rotation;
        }
        else
        {
            if (StraightsWithoutStop > 5)
            {
                int chance = UnityEngine.Random.Range(0, 101);

                if (chance > 90)
                {
                    CurrentRoadPiece = Instantiate(HighWayEmergencyStop, roadPosition, roadRotation) as GameObject;
                    roadPosition = CurrentRoadPiece.transform.FindChild("NextPart").position;
                    roadRotation = CurrentRoadPiece.transform.FindChild("NextPart").rotation;
                    // These early-return branches skip the shared tail below, so they add, name
                    // and parent the piece themselves.
                    Roads.Add(CurrentRoadPiece);
                    RoadsId++;
                    CurrentRoadPiece.name = RoadsId.ToString();
                    CurrentRoadPiece.transform.SetParent(transform, true);
                    StraightsWithoutStop = 0;
                    StraightsWithoutTolls++;
                    return;
                }
            }

            if (StraightsWithoutTolls > 120)
            {
                int chance = UnityEngine.Random.Range(0, 101);

                if (chance > 20)
                {
                    CurrentRoadPiece = Instantiate(HighWayTolls, roadPosition, roadRotation) as GameObject;
                    roadPosition = CurrentRoadPiece.transform.FindChild("NextPart").position;
                    roadRotation = CurrentRoadPiece.transform.FindChild("NextPart").rotation;
                    Roads.Add(CurrentRoadPiece);
                    RoadsId++;
                    CurrentRoadPiece.name = RoadsId.ToString();
                    CurrentRoadPiece.transform.SetParent(transform, true);
                    StraightsWithoutTolls = 0;
                    StraightsWithoutStop++;
                    return;
                }
            }
            if (StraightsInARow < 10)
            {
                CurrentRoadPiece = Instantiate(StraightHighway, roadPosition, roadRotation) as GameObject;
                roadPosition = CurrentRoadPiece.transform.FindChild("NextPart").position;
                roadRotation = CurrentRoadPiece.transform.FindChild("NextPart").rotation;

                // With OnlyStraightRoad set, this counter does not grow in this branch, so it
                // stays below 10 and the curve branch is never reached.
                if (!OnlyStraightRoad)
                {
                    StraightsInARow++;
                }
                StraightsWithoutStop++;
                StraightsWithoutTolls++;

            }
            else
            {
                // define a random number for multiple uses
                int randomizer = UnityEngine.Random.Range(0, 101);

                // 10% chance that we will add a curve
                if (randomizer > 90)
                {
                    // A second roll picks the side: 0 to 49 gives a left curve, and 50 to 100
                    // gives a right curve.
                    randomizer = UnityEngine.Random.Range(0, 101);
                    // 50% chance of left curve
                    if (randomizer < 50)
                    {
                        CurrentRoadPiece = Instantiate(LeftHighWay, roadPosition, roadRotation) as GameObject;
                        roadPosition = CurrentRoadPiece.transform.FindChild("NextPart").position;
                        roadRotation = CurrentRoadPiece.transform.FindChild("NextPart").rotation;
                    }
                    // or 50% chance of right curve
                    else
                    {
                        CurrentRoadPiece = Instantiate(RightHighWay, roadPosition, roadRotation) as GameObject;
                        roadPosition = CurrentRoadPiece.transform.FindChild("NextPart").position;
                        roadRotation = CurrentRoadPiece.transform.FindChild("NextPart").rotation;
                    }
                    StraightsInARow = 0;
                }

                else
                {
                    CurrentRoadPiece = Instantiate(StraightHighway, roadPosition, roadRotation) as GameObject;
                    roadPosition = CurrentRoadPiece.transform.FindChild("NextPart").position;
                    roadRotation = CurrentRoadPiece.transform.FindChild("NextPart").rotation;
                    StraightsInARow++;
                    if (!OnlyStraightRoad)
                    {
                        StraightsWithoutStop++;
                    }
                    StraightsWithoutTolls++;
                }
            }
        }

        // add our current road piece to the roads list for later use
        Roads.Add(CurrentRoadPiece);

        RoadsId++;

        CurrentRoadPiece.name = RoadsId.ToString();

        CurrentRoadPiece.transform.SetParent(transform, true);
    }

    /// <summary>
    /// When the given piece is beyond index 9, the oldest pieces are removed until it sits at index
    /// 8, and one piece is created for each removal. For example, index 12 removes 4 and adds 4. A
    /// piece that is not in the list gives -1 and changes nothing.
    /// </summary>
    public void CheckRoadPiece(GameObject Road)
    {
        if (Roads.IndexOf(Road) > 9)
        {
            int PiecesToDestroy = (Roads.IndexOf(Road) - 8);

            for (int i = 0; i < PiecesToDestroy; i++)
            {
                // Destroy takes effect at the end of the frame, and RemoveAt shifts the next
                // oldest piece to index 0.
                Destroy(Roads[0]);
                Roads.RemoveAt(0);

                MakeRoadPiece();
            }

        }
    }
    }
