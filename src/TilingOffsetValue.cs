/*
 * Points each child renderer's main texture at one cell of an 8 by 8 texture atlas, picked by
 * object category and number, and switches each material to an outlined or plain toon shader.
 * Awake collects the skinned and plain mesh renderers and then applies these settings once, so
 * later changes to the public fields take no effect unless AtlasPositionSetting runs again.
 */
using UnityEngine;

public class TilingOffsetValue : MonoBehaviour
{
	/// <summary>
	/// Set to 1 once the atlas offset and shader settings have been applied.
	/// </summary>
	public int listTapOnCnt;

	public ObjectType oType;

	public int objectNum;

	/// <summary>
	/// Outline width; any value above zero selects the outline shader and is written to its
	/// _Outline property.
	/// </summary>
	public float outValue;

	public OutLineColor outLC;

	public Renderer[] skind_render;

	public Renderer[] mesh_render;

	/// <summary>
	/// The renderers must be collected before AtlasPositionSetting, which loops over both arrays.
	/// </summary>
	private void Awake()
	{
		this.skind_render = base.GetComponentsInChildren<SkinnedMeshRenderer>();
		this.mesh_render = base.GetComponentsInChildren<MeshRenderer>();
		this.AtlasPositionSetting();
	}

	private void AtlasPositionSetting()
	{
		// The offset starts at (0, 0), so a category or number that matches no case keeps the
		// bottom-left atlas cell.
		float x = 0f;
		float y = 0f;
		// Each category's table maps objectNum to a cell corner; for example pet 3 gives (0.375,
		// 0.625), column 3 and row 5 counting from the bottom-left, with cells 0.125 wide.
		if (this.oType == ObjectType.PetList || this.oType == ObjectType.IngamePet)
		{
			switch (this.objectNum)
			{
			case 0:
				x = 0.625f;
				y = 0.875f;
				break;
			case 1:
				x = 0.375f;
				y = 0.875f;
				break;
			case 2:
				x = 0.75f;
				y = 0.875f;
				break;
			case 3:
				x = 0.375f;
				y = 0.625f;
				break;
			case 4:
				x = 0.875f;
				y = 0.875f;
				break;
			case 5:
				x = 0.5f;
				y = 0.875f;
				break;
			case 6:
				x = 0.5f;
				y = 0.75f;
				break;
			case 7:
				x = 0.375f;
				y = 0.75f;
				break;
			}
		}
		if (this.oType == ObjectType.ChrtList || this.oType == ObjectType.IngameChrt)
		{
			switch (this.objectNum)
			{
			case 0:
				x = 0.625f;
				y = 0.125f;
				break;
			case 1:
				x = 0.125f;
				y = 0.625f;
				break;
			case 2:
				x = 0.25f;
				y = 0.625f;
				break;
			case 3:
				x = 0.75f;
				y = 0f;
				break;
			case 4:
				x = 0.625f;
				y = 0f;
				break;
			case 5:
				x = 0.875f;
				y = 0.375f;
				break;
			case 6:
				x = 0.5f;
				y = 0.125f;
				break;
			case 7:
				x = 0.75f;
				y = 0.375f;
				break;
			case 8:
				x = 0.75f;
				y = 0.125f;
				break;
			case 9:
				x = 0f;
				y = 0.125f;
				break;
			case 10:
				x = 0f;
				y = 0.25f;
				break;
			case 11:
				x = 0f;
				y = 0.375f;
				break;
			}
		}
		if (this.oType == ObjectType.TchList || this.oType == ObjectType.InGameTch)
		{
			// -1 is a valid number in this category and maps to (0.5, 0.625).
			int num = this.objectNum;
			if (num != -1)
			{
				if (num != 0)
				{
					if (num != 1)
					{
						if (num != 2)
						{
							if (num == 3)
							{
								x = 0.25f;
								y = 0.875f;
							}
						}
						else
						{
							x = 0f;
							y = 0f;
						}
					}
					else
					{
						x = 0.75f;
						y = 0.5f;
					}
				}
				else
				{
					x = 0.625f;
					y = 0.25f;
				}
			}
			else
			{
				x = 0.5f;
				y = 0.625f;
			}
		}
		if (this.oType == ObjectType.InGameCost || this.oType == ObjectType.CostList)
		{
			switch (this.objectNum)
			{
			// Numbering here starts at 1; 0 matches no case and so shares the (0, 0) cell with 1.
			case 1:
				x = 0f;
				y = 0f;
				break;
			case 2:
				x = 0.125f;
				y = 0f;
				break;
			case 3:
				x = 0.25f;
				y = 0f;
				break;
			case 4:
				x = 0.375f;
				y = 0f;
				break;
			case 5:
				x = 0.5f;
				y = 0f;
				break;
			case 6:
				x = 0.625f;
				y = 0f;
				break;
			case 7:
				x = 0.75f;
				y = 0f;
				break;
			case 8:
				x = 0.875f;
				y = 0f;
				break;
			case 9:
				x = 0f;
				y = 0.125f;
				break;
			case 10:
				x = 0.25f;
				y = 0.125f;
				break;
			case 11:
				x = 0.25f;
				y = 0.125f;
				break;
			case 12:
				x = 0.375f;
				y = 0.125f;
				break;
			case 13:
				x = 0.375f;
				y = 0.125f;
				break;
			case 14:
				x = 0.5f;
				y = 0.125f;
				break;
			case 15:
				x = 0.5f;
				y = 0.125f;
				break;
			case 16:
				x = 0.125f;
				y = 0.125f;
				break;
			}
		}
		for (int i = 0; i < this.skind_render.Length; i++)
		{
			if (this.skind_render.Length > 0)
			{
				// A scale of 0.125 on both axes shows one eighth of the texture each way, a single
				// atlas cell, and the offset moves that window to the chosen corner.
				this.skind_render[i].material.SetTextureScale("_MainTex", new Vector2(0.125f, 0.125f));
				this.skind_render[i].material.SetTextureOffset("_MainTex", new Vector2(x, y));
				if (this.outValue > 0f)
				{
					this.skind_render[i].sharedMaterial.shader = Shader.Find("Toon/Basic Outline");
					this.skind_render[i].sharedMaterial.SetFloat("_Outline", this.outValue);
					// With OutLineColor.None the shader keeps whatever outline color it already
					// has.
					if (this.outLC != OutLineColor.None)
					{
						this.SetOutLineColor(this.skind_render[i]);
					}
				}
				else
				{
					this.skind_render[i].sharedMaterial.shader = Shader.Find("Toon/Basic");
				}
			}
		}
		// Plain mesh renderers get the same offset and shader rules as the skinned ones above.
		for (int j = 0; j < this.mesh_render.Length; j++)
		{
			if (this.mesh_render.Length > 0)
			{
				this.mesh_render[j].material.SetTextureScale("_MainTex", new Vector2(0.125f, 0.125f));
				this.mesh_render[j].material.SetTextureOffset("_MainTex", new Vector2(x, y));
				if (this.outValue > 0f)
				{
					this.mesh_render[j].sharedMaterial.shader = Shader.Find("Toon/Basic Outline");
					this.mesh_render[j].sharedMaterial.SetFloat("_Outline", this.outValue);
					if (this.outLC != OutLineColor.None)
					{
						this.SetOutLineColor(this.mesh_render[j]);
					}
				}
				else
				{
					this.mesh_render[j].sharedMaterial.shader = Shader.Find("Toon/Basic");
				}
			}
		}
		this.listTapOnCnt = 1;
	}

	/// <summary>
	/// Only OutLineColor.Red is handled, writing opaque pure red to _OutlineColor; other values
	/// change nothing.
	/// </summary>
	private void SetOutLineColor(Renderer rdr)
	{
		OutLineColor outLineColor = this.outLC;
		if (outLineColor == OutLineColor.Red)
		{
			rdr.material.SetColor("_OutlineColor", new Color(1f, 0f, 0f, 1f));
		}
	}
}
