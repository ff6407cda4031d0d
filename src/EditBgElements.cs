/// <summary>
/// One exported element: the Elements that SpawnList reads back (pool type, sprite, offset, rotation).
/// </summary>
[System.Serializable]
public class EditBgElements : Elements {
}
