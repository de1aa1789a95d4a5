/*
 * Holds the tag string used for room objects.
 */
using UnityEngine;

public class TagId {
    public const string ROOM = "Room";
}
