/*
 * Models one anomaly as a pair of objects, a normal version and a distorted version, whose active
 * states ActivateAnomaly changes and DeactivateAnomaly restores. The type, room and note flag are
 * the fields that AnomalyManager matches a report against, so a report finds an anomaly only when
 * it names both the room and the type.
 */
using UnityEngine;

public class Anomaly : MonoBehaviour
{
    [Header("Anomaly Settings")] public AnomalyType anomalyType;
    public GameObject normalVersion;
    public GameObject distortedVersion;

    [Header("Anomaly Details")] public int difficulty;
    public RoomName roomName;

    /// <summary>
    /// Note anomalies are spawned in list order by the manager rather than picked at random, and a
    /// matching report on one unlocks a note.
    /// </summary>
    [Header("Note Settings")] public bool isNote = false;

    public enum AnomalyType
    {
        MissingObject,
        ExtraObject,
        ObjectMovement,
        DistortedObject,
        DoorOpening,
        PaintingChange,
        LightAnomaly,
        Supernatural
    }

    public enum RoomName
    {
        Gallery,
        Gallery2,
        Office,
        Loft,
        Painting
    }

    public void ActivateAnomaly()
    {
        // MissingObject only hides the normal version, ExtraObject and Supernatural only show the
        // distorted one, and every other type swaps the two; each call is guarded, so either
        // reference may be left unassigned.
        switch (anomalyType)
        {
            case AnomalyType.MissingObject:
                if (normalVersion) normalVersion.SetActive(false);
                break;
            case AnomalyType.ExtraObject:
                if (distortedVersion) distortedVersion.SetActive(true);
                break;
            case AnomalyType.ObjectMovement:
                if (normalVersion) normalVersion.SetActive(false);
                if (distortedVersion) distortedVersion.SetActive(true);
                break;
            case AnomalyType.DistortedObject:
                if (normalVersion) normalVersion.SetActive(false);
                if (distortedVersion) distortedVersion.SetActive(true);
                break;
            case AnomalyType.DoorOpening:
                if (normalVersion) normalVersion.SetActive(false);
                if (distortedVersion) distortedVersion.SetActive(true);
                break;
            case AnomalyType.PaintingChange:
                if (normalVersion) normalVersion.SetActive(false);
                if (distortedVersion) distortedVersion.SetActive(true);
                break;
            case AnomalyType.LightAnomaly:
                if (normalVersion) normalVersion.SetActive(false);
                if (distortedVersion) distortedVersion.SetActive(true);
                break;
            case AnomalyType.Supernatural:
                if (distortedVersion) distortedVersion.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Shows the normal version and hides the distorted one whatever the type, which undoes every
    /// branch of ActivateAnomaly.
    /// </summary>
    public void DeactivateAnomaly()
    {
        if (normalVersion) normalVersion.SetActive(true);
        if (distortedVersion) distortedVersion.SetActive(false);
    }
}
