using UnityEngine;public class Comment : MonoBehaviour
{
}
