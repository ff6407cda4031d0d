/// <summary>
/// One exported enemy: the Enemy that SpawnList reads back (element fields, walk start time and speed).
/// </summary>
[System.Serializable]
public class EditEnemy : Enemy {
}
