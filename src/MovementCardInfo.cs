/// <summary>
/// Card asset variant that adds movement parameters and a death sound name.
/// </summary>
[System.Serializable]
[UnityEngine.CreateAssetMenu(fileName = "MovementCardInfo", menuName = "ScriptableObjects/MovementCardInfo")]
public class MovementCardInfo : CardInfo
{
   [UnityEngine.SerializeField] public MovementInfo MovementInfo;
   [UnityEngine.SerializeField] public string deathSound;
}
