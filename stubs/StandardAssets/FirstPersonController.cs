// Stand-in for Unity's Standard Assets first-person controller: a Behaviour that can be switched
// off; moving the body is physics and input work that is not rebuilt here.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }
}
