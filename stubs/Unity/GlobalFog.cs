// Stand-in for Standard Assets' GlobalFog image effect: only its enabled flag is used.
public class GlobalFog : UnityEngine.MonoBehaviour { }
