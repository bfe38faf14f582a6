// Stand-in for NGUI's UIRect (blank scene): base of widgets and panels, keeps its alpha.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; } = 1f;
}
