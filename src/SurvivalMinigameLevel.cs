/*
 * Enables objects on a timeline: Awake sorts entries by time, records local transforms and hides
 * the objects; TurnOn hides them, restores transforms and restarts the clock, then Update enables
 * each object once its time passes.
 */
using System.Linq;
using UnityEngine;

public class SurvivalMinigameLevel : MinigameLevel
{
    [System.Serializable]
    public struct ObjectActivation
    {
        public GameObject obj;
        public float activationTime;
    }

    public ObjectActivation[] activationList;
    // In the awake, we save the initial positions and rotations of the objects in the activation list
    public Vector3[] initialPositions;
    public Quaternion[] initialRotations;
    private int lastActivatedIndex;
    private float timeSinceStart;

    private void SortActivations()
    {
        // OrderBy is stable, so equal times keep their inspector order; Update depends on
        // ascending order to stop at the first future entry.
        activationList = activationList.OrderBy(x => x.activationTime).ToArray();
    }

    protected override void Awake()
    {
        base.Awake(); //Grabs the level's root
        SortActivations(); //Make sure everything is in order

        // These arrays share indices with the sorted list, so sorting must happen before they are
        // filled.
        initialPositions = new Vector3[activationList.Length];
        initialRotations = new Quaternion[activationList.Length];
        for (int i = 0; i < activationList.Length; i++)
        {
            GameObject obj = activationList[i].obj;
            initialPositions[i] = obj.transform.localPosition;
            initialRotations[i] = obj.transform.localRotation;
            obj.SetActive(false);
        }
    }

    private void ReapplyInitialXForms()
    {
        for (int i = 0; i < activationList.Length; i++)
        {
            GameObject obj = activationList[i].obj;
            obj.transform.localPosition = initialPositions[i];
            obj.transform.localRotation = initialRotations[i];
        }
    }

    protected override void Update()
    {
        timeSinceStart += Time.deltaTime;

        // Resumes just past the last enabled entry, so each object is enabled once; times 0, 1, 3
        // at 1.5 s enable the first two and break at 3.
        for (int i = lastActivatedIndex + 1; i < activationList.Length; ++i)
        {
            if (activationList[i].activationTime <= timeSinceStart)
            {
                activationList[i].obj.SetActive(true);
                lastActivatedIndex = i;
            }
            else
            {
                break;
            }
        }
    }

    public override void PauseLevel() { }
    public override void TurnOff() { }
    public override void TurnOn()
    {
        for (int i = 0; i < activationList.Length; i++)
        {
            activationList[i].obj.SetActive(false);
        }
        ReapplyInitialXForms();

        timeSinceStart = 0.0f;
        // A value of -1 lets the next Update start scanning from index 0.
        lastActivatedIndex = -1;
    }
}
