// Stand-in for TextMeshPro (TMPro) and the text effect used beside it: the text is kept and each Play of
// the effect is counted. Nothing is rendered.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProEffect : MonoBehaviour
    {
        /// <summary>How often the effect played.</summary>
        public int timesPlayed { get; private set; }

        public void Play() => timesPlayed++;
    }
}
