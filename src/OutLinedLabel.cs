/*
 * Draws outlined text by stacking thirteen copies of one label. Twelve black copies are shifted
 * one or two pixels in each direction, and a white copy at the centre is added last so it draws on
 * top. The reported width and height come from the white copy plus padding, and every setter
 * updates all thirteen copies.
 */
using UnityEngine;

public class OutLinedLabel : FContainer
{
	public float width;

	public float height;

	private Rect rect;

	private FLabel[] label;

	public OutLinedLabel(string font, string text)
	{
		label = new FLabel[13];
		for (int i = 0; i < label.Length; i++)
		{
			FLabel fLabel = new FLabel(font, text);
			fLabel.color = Color.black;
			if (i == 0)
			{
				fLabel.y += 1f;
			}
			else if (i == 1)
			{
				fLabel.y -= 1f;
			}
			else if (i == 2)
			{
				fLabel.x -= 1f;
			}
			else if (i == 3)
			{
				fLabel.x += 1f;
			}
			else if (i == 4)
			{
				fLabel.y -= 2f;
			}
			else if (i == 5)
			{
				fLabel.y += 2f;
			}
			else if (i == 6)
			{
				fLabel.x -= 2f;
			}
			else if (i == 7)
			{
				fLabel.x += 2f;
			}
			else if (i == 8)
			{
				fLabel.y -= 2f;
				fLabel.x -= 2f;
			}
			else if (i == 9)
			{
				fLabel.y += 2f;
				fLabel.x -= 2f;
			}
			else if (i == 10)
			{
				fLabel.x += 2f;
				fLabel.y += 2f;
			}
			else if (i == 11)
			{
				fLabel.x += 2f;
				fLabel.y -= 2f;
			}
			else
			{
				fLabel.color = Color.white;
				// Only this last copy is measured. Width adds 4 for the two-pixel horizontal
				// shifts on each side, and height adds 2.
				width = fLabel.textRect.width + 4f;
				height = fLabel.textRect.height + 2f;
			}
			label[i] = fLabel;
			AddChild(fLabel);
		}
	}

	public Rect BoundingBox()
	{
		return new Rect(x - width / 2f, y - height / 2f, width, height);
	}

	public void HideLabel()
	{
		// Hiding only the white top copy leaves the black outline showing on its own.
		label[label.Length - 1].isVisible = false;
	}

	public void ShowLabel()
	{
		label[label.Length - 1].isVisible = true;
	}

	public void SetJustifcation(FLabelAlignment alignment)
	{
		for (int i = 0; i < label.Length; i++)
		{
			label[i].alignment = alignment;
		}
	}

	public void SetText(string str)
	{
		for (int i = 0; i < label.Length; i++)
		{
			label[i].text = str;
		}
	}
}
