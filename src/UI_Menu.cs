using System.Collections.Generic;
using UnityEngine;

public class UI_Menu : FContainer
{
    OutLinedLabel[] options;

    UI_Options optionscreen;
    int resumeoption;
    int restartoption;
    int quitoption;
    int optionsoption;
	
	CRObject marker;
	

    public int optionHit = -1;

    int currentINDex;

    static UI_Menu instance;

    public UI_Menu()
    {
        // Only one menu exists at a time: any open one is torn down before this one becomes the
        // static instance.
        Clear();
        instance = this;
        // Covers the screen with dark tiles plus one spare tile on each side, starting one tile
        // left of and below the edge. With a 480-wide screen and 16-pixel tiles: 30 + 2 = 32
        // columns, x from -256 to 240.
        int width = (int)Mathf.Ceil(Futile.screen.width / TileManager.TileWidth()) + 2;
        int height = (int)Mathf.Ceil(Futile.screen.height / TileManager.TileWidth()) + 2;

        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                CRObject obj = new CRObject();
                obj.SetSprite("dark3");
                obj.x = -Futile.screen.halfWidth - TileManager.TileWidth() + i * TileManager.TileWidth();
                obj.y = -Futile.screen.halfHeight - TileManager.TileHeight() + j * TileManager.TileWidth();
                AddChild(obj);

            }
        }
		

        // The array order is the vertical order on screen, top to bottom: resume, restart,
        // options, quit.
        resumeoption = 0;
        restartoption = 1;
        optionsoption = 2;
        quitoption = 3;

        options = new OutLinedLabel[4];

        options[resumeoption] = new OutLinedLabel("skullboy", TextStrings.GetTextByInt(63));
        options[restartoption] = new OutLinedLabel("skullboy", TextStrings.GetTextByInt(64));
        options[quitoption] = new OutLinedLabel("skullboy", TextStrings.GetTextByInt(65));
        options[optionsoption] = new OutLinedLabel("skullboy", TextStrings.GetTextByInt(67));

		// Labels are stacked downward from the first label's height plus 20. With 30-high labels:
		// y 50, then 15, then -20.
		int offset = (int)Mathf.Floor(options[0].height + 20);
		for(int i =0; i < options.Length; i++){
			options[i].y = offset;
			AddChild(options[i]);
			offset -= (int)Mathf.Floor(20 + options[i].height/2);
			
		} 
        AddChild(options[0]);
        AddChild(options[1]);
        AddChild(options[2]);

        marker = new CRObject();
        marker.SetSprite("ui_triangle");
        marker.y = options[0].y;
        // Puts the triangle just left of the label, with a 2-pixel gap.
        marker.x = -(options[0].width / 2) - marker.width/2 - 2;
		if(UI_Hud.TOUCHSCREEN){
			marker.isVisible = false;
		}
        AddChild(marker);

    }

    public void UpdateLabels(int amt)
    {
        currentINDex += amt;

        // Clamps at the ends; unlike the volume screen, the selection does not wrap.
        if (currentINDex >= options.Length) {
            currentINDex = ( options.Length - 1);
        }else if (currentINDex < 0)
        {
            currentINDex = 0;
        }
		
        marker.y = options[currentINDex].y;
        marker.x = -(options[currentINDex].width / 2) - marker.width / 2 - 2;
    }

	public static void	Update()
	{
		if (instance != null) {
			instance.UUpdate();
		}
	}
    public static void Touch(Vector2 v)
    {
        // Assumes a menu is open: instance is not null-checked, so callers should check Active()
        // first. The first label whose box holds the point wins, and UUpdate acts on it on its
        // next run.
        for (int i = 0; i < instance.options.Length; i++)
        {
            if (instance.options[i].BoundingBox().Contains(v))

            {
				Debug.Log(i);
                instance.optionHit = i;
                return;
            }
        }

    }

    public void UUpdate()
    {

        // While the volume screen is open it takes all input and the menu ignores its own.
        // Returning on the close frame keeps that frame's start press from also choosing a menu
        // option.
        if (optionscreen != null)
        {
            optionscreen.Update();
            if (optionscreen.complete)
            {
                optionscreen.ClearIt();
                optionscreen = null;
            }
            return;
        }

        if (InputManager.GetSelectDown() || CharacterController.escapePress) {
            Clear();
            return;
        }

		// Checked every frame because UI_Hud.TOUCHSCREEN can change while the menu is open.
		if(!marker.isVisible && !UI_Hud.TOUCHSCREEN){
			marker.isVisible = true;
		}else if(marker.isVisible && UI_Hud.TOUCHSCREEN){
			marker.isVisible = false;
		}
	
        int dif = 0;


        if (InputManager.GetUpDown())
        {
            dif = -1;
        }else if (InputManager.GetDownDown())
        {
            dif = 1;
        }

        if (dif != 0)
        {
            UpdateLabels(dif);
        }
 
        if (InputManager.GetStartDown()) {
            optionHit = currentINDex; 
        }

        if (optionHit >= 0) {
            if (optionHit == quitoption)
            {
				// Any negative value means nothing is chosen, so the same option cannot fire again
				// on later frames.
				optionHit = -99; 
				// Saves before quitting, since Application.Quit ends the process in a built
				// player.
				GameManager.SavdedGame();
				Application.Quit();
            }else if(optionHit == restartoption)
            {
				optionHit = -99;
                // The restart itself is left to GameManager through these flags; the menu only
                // closes.
                GameManager.newgame = true;
                GameManager.NEWLEVEL = true;
                Clear();
            }else if(optionHit == resumeoption)
            {
				optionHit = -99;
                Clear();
            }
            else if (optionHit == optionsoption) {
				optionHit = -99; 
                optionscreen  = new UI_Options();
                AddChild(optionscreen);
            }
        }
    }


    public static bool Active()
    {
        if (instance != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void Clear()
    {
        if (instance != null)
        {
            // Nulling instance is what makes Active() false and stops the static Update.
            instance.RemoveAllChildren();
            instance.RemoveFromContainer();
            instance = null;
        }
    }
}
public class UI_Options : FContainer
{
    Slider[] sliders;

    CRObject selector;
    OutLinedLabel back;

    int index;
    float fxvolume;
    float musicvolume;

    public bool complete;
    int lastindex = -99;

    public UI_Options()
    {

        int width = (int)Mathf.Ceil(Futile.screen.width / TileManager.TileWidth()) + 2;
        int height = (int)Mathf.Ceil(Futile.screen.height / TileManager.TileWidth()) + 2;

        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                CRObject obj = new CRObject();
                obj.SetSprite("dark5");
                obj.x = -Futile.screen.halfWidth - TileManager.TileWidth() + i * TileManager.TileWidth();
                obj.y = -Futile.screen.halfHeight - TileManager.TileHeight() + j * TileManager.TileWidth();
                AddChild(obj);

            }
        }

        sliders = new Slider[2];

        Slider slider = new Slider(Futile.screen.width - 40, 24);
        slider.AddLabel("MUSIC VOLUME: ", 28);
        AddChild(slider);
        slider.y = Futile.screen.halfHeight - 40;

        Slider slider2 = new Slider(Futile.screen.width - 40, 24);
        slider2.AddLabel("SOUNDFX VOLUME: ", 28);
        AddChild(slider2);
        slider2.y = slider.y - 60;

        sliders[0] = slider;
        sliders[1] = slider2;

        OutLinedLabel back = new OutLinedLabel("skullboy", "BACK");
        AddChild(back);
        back.y = -Futile.screen.halfHeight + 10 + back.height / 2;
        this.back = back;

        LoadSettings();
        UpdateLabels();
    }

    public void LoadSettings()
    {
        musicvolume = SettingsManager.GetMusicVolume();
        fxvolume = SettingsManager.GetFxVolume();
        sliders[0].SetSliderByFloat(musicvolume);
        sliders[1].SetSliderByFloat(fxvolume);
    }

    public void UpdateLabels()
    {
        // Reads the stored settings, not the live slider values, and is called only from the
        // constructor, so the percentages show what was saved when the screen opened.
        float musicpercentage = Mathf.Floor(SettingsManager.GetMusicVolume() * 100);
        float fxpercentage = Mathf.Floor(SettingsManager.GetFxVolume() * 100);
        sliders[0].AddLabel("MUSIC VOLUME: " + musicpercentage + "%", 28);
        sliders[1].AddLabel("SOUNDFX VOLUME: " + fxpercentage + "%", 28);

    }

    public void ClearIt()
    {
        RemoveAllChildren();
        RemoveFromContainer();
    }

    public void SetSelectorPosition()
    {
        // Moves the selector only when the index changes. lastindex starts at -99 so the first
        // call always places it.
        if (lastindex != index)
        {
            lastindex = index;
            if (selector == null)
            {
                selector = new CRObject();
                selector.SetSprite("ui_triangle");
                AddChild(selector);
            }

            // Indices 0 and 1 are the sliders and 2 is BACK. The +28 matches the label height
            // given to AddLabel.
            if (index < 2)
            {
                selector.SetPosition(sliders[index].GetPosition());
                selector.y += 28;
                selector.x -= 60;
            }
            else
            {
                selector.x = back.x - back.width / 2 - selector.width / 2;
                selector.y = back.y;
            }
        }
    }

    public void Update()
    {

        bool dpadpress = false;
        // Keyboard or pad navigation runs only on desktop; other devices use dragging alone.
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            dpadpress = true;
        }


        if (dpadpress)
        {
            int adjindex = index;
            if (InputManager.GetUpDown())
            {
                adjindex--;
            }
            else if (InputManager.GetDownDown())
            {
                adjindex++;
            }

            // Wraps around across the three entries.
            if (adjindex < 0)
            {
                adjindex = 2;
            }else if (adjindex > 2)
            {
                adjindex = 0;
            }
            index = adjindex;
            SetSelectorPosition();
        }


        bool slideractive = false;

        
        for (int i = 0; i < sliders.Length; i++)
        {
            
            if (i == 0)
            {
                // Slider positions are copied into the local volumes every frame, but nothing is
                // written to SettingsManager until HandleExit.
                if (musicvolume != sliders[i].GetPercentage())
                {
                    musicvolume = sliders[i].GetPercentage();
                }
            }else if (i == 1)
            {
                if (fxvolume != sliders[i].GetPercentage())
                {
                    fxvolume = sliders[i].GetPercentage();
                }
            }
            

			// Once one slider reports active, the rest are handled only if already sliding, so one
			// mouse press grabs at most one slider.
			if(!slideractive || sliders[i].IsSliding()){
				slideractive = sliders[i].HandleSlide();
			}
            

            if (dpadpress)
            {
                if (i == index)
                {
                    // GetLeft and GetRight are held states, so holding moves the knob 2 pixels per
                    // frame.
                    if (InputManager.GetLeft())
                    {
                        sliders[i].ManuallyMoveSlider(-2);
                    }
                    else if (InputManager.GetRight())
                    {
                        sliders[i].ManuallyMoveSlider(2);
                    }
                }
            }


        }

        bool exit = false;
        if (CharacterController.escapePress || InputManager.GetSelectDown())
        {
            exit = true;
        }
        else if (index == 2 && InputManager.GetStartDown())
        {
            exit = true;
        }
        else if (Input.GetMouseButtonDown(0))
        {
            if (back.BoundingBox().Contains(GetLocalMousePosition())) {
                exit = true;
            }
        }

        if (exit)
        {
            HandleExit();
        }

    }

    public void HandleExit()
    {
        SettingsManager.SetFXVolume(fxvolume);
        SettingsManager.SetMusicVolume(musicvolume);
        SettingsManager.SaveSettings();
        // UI_Menu polls this flag and removes the screen.
        complete = true;
    }

}

public class Slider : FContainer
{
    float width;
    float height;
    CRObject slider;
    FDrawingSprite line;
    OutLinedLabel label;
    bool sliding;
	public bool manualSlider;
    public Slider(float w, float h)
    {
        width = w;
        height = h;
        FDrawingSprite line = CRShapeMaker.GetLine(new Vector2(-w / 2, 0), new Vector2(w / 2, 0), Color.white, 1);
        AddChild(line);

        slider = new CRObject();
        slider.SetSprite("item_orb");
        CRObject rgt = new CRObject();
        rgt.SetSprite("ui_triangle");
        rgt.x = slider.width / 2 + rgt.width / 2;
        slider.AddChild(rgt);

        CRObject lft = new CRObject();
        lft.SetSprite("ui_triangle");
        lft.scaleX = -1;
        lft.x = -slider.width / 2 - rgt.width / 2;
        slider.AddChild(lft);

        AddChild(slider);
    }

    public void SetSliderByFloat(float f)
    {
        // Clamps to 0..1 and maps it onto the line from -width/2 to width/2. With width 440: 0.5
        // puts the knob at 0, 0.25 at -110.
        if (f < 0) {
            f = 0;
        }else if (f > 1) f = 1;

        float adjwidth = width;
        float try2 = f * 100;
        float convert = width / 100;
        slider.x = -(width / 2) + (convert*try2);
    }

    public void ManuallyMoveSlider(float amt)
    {
        Vector2 pos = slider.GetPosition();
        pos.x += amt;
        if (pos.x < -width / 2)
        {
            pos.x = -width / 2;
        }else if (pos.x > width/2)
        {
            pos.x = width / 2;
        }

        slider.x = pos.x;

    }
    public float GetPercentage()
    {
        float adjwidth = width;
        float p = slider.x + width / 2;
        // Floors to whole percent, so the result goes in 0.01 steps. With width 440 and x -109:
        // 111 * 100 / 440 = 25.2, giving 0.25.
        p = Mathf.Floor(100 / width * p);
        return p/100;
    }


    public void AddLabel(string txt, float adjy)
    {
        if (label == null)
        {
            label = new OutLinedLabel("skullboy", txt);
            label.y = adjy;
            AddChild(label);
        }
        else
        {
            label.SetText(txt);
            label.y = adjy;
        }

    }


    public bool IsSliding()
    {
        return sliding;
    }

    /// <summary>
    /// A press must start on the knob. While the button is held the knob follows the mouse x,
    /// clamped to the line. Returns true on the press frame and while dragging, false on the
    /// release frame.
    /// </summary>
    public bool HandleSlide()
    {

        if (!sliding)
        {

            if (Input.GetMouseButtonDown(0))
            {

                if (slider.BoundingBox().Contains(GetLocalMousePosition()))
                {
                    sliding = true;
					return true;
                }
            }

        }
        else
        {
            if (!Input.GetMouseButton(0))
            {
                sliding = false;
            }
            else
            {
                Vector2 mousepos = GetLocalMousePosition();

                if (mousepos.x < -width / 2)
                {
                    mousepos.x = -width / 2;
                }
                else if (mousepos.x > width / 2)
                {
                    mousepos.x = width / 2;
                }

                slider.x = mousepos.x;
				return true;
				
				

            }


        }
		return false;
    }
}


public class UI_Numbers : FContainer
{

    CRObject[] numbers;

    int index;
    OutLinedLabel label;

    public UI_Numbers()
    {

    }

    public CRObject GetNumberLayout(int num)
    {
        CRObject obj = new CRObject();

        if (num == 0)
        {
            obj.SetSprite("ui_smallzero");
            return obj;
        }

        // Each step is drawn as two marks: five marks make one dash, the rest are dots. For num 3:
        // 6 marks, tens 1, ones 1; for num 4: 8 marks, tens 1, ones 3.
        num *= 2;

        obj.width = 16;
        int tens = (int)Mathf.Floor(num / 5);
        int ones = num - tens * 5;

        float maxwidth = 4;
        float maxheight = 4;

        float offsetx = 0;
        float offsety = -(tens * maxheight) / 2;
        for (int i = 0; i < tens; i++)
        {
            CRObject obj2 = new CRObject("ui_smalldash");
            obj2.miscString = "ui_smalldashfade";
            obj2.x = 0;
            obj2.y = offsety + i * obj2.height;
            if (obj2.width > maxwidth)
            {
                maxwidth = obj2.width;
            }

            if (obj2.height > maxheight)
            {
                maxheight = obj2.height;
            }

            obj.AddChild(obj2);

        }

        float y = 0;
        offsetx = 0;
        offsetx = -(maxwidth / 2);

        // offsety is zero only when there are no dashes, so the dots sit on their own row.
        if (offsety == 0)
        {
            offsety -= maxheight;
            y = offsety + maxheight + 14;
        }
        else
        {
            offsety = (tens * maxheight) / 2;
            offsety -= maxheight;
            y = offsety + maxheight + 14;
            if (ones == 0)
            {
                y -= maxheight / 2;
                y -= 8;
            }
        }

        for (int i = 0; i < ones; i++)
        {
            CRObject obj2 = new CRObject("ui_smalldot");
            obj2.miscString = "ui_smalldotfade";
            obj2.x = offsetx + obj2.width / 2;
            obj2.y = offsety + obj2.height;
            offsetx += obj2.width;
            obj.AddChild(obj2);
        }


        return obj;

    }

    public void AddLabel(string txt, float adjy)
    {
        if (label == null)
        {
            label = new OutLinedLabel("skullboy", txt);
            label.y = adjy;
            AddChild(label);
        }
        else
        {
            label.SetText(txt);
            label.y = adjy;
        }

    }

    public void LayoutMeters(int num, bool addZero)

    {
        // Builds meters for 0 through num inclusive. With a 480-wide screen and num 5: 6 meters
        // across 400 pixels, about 66.7 apart.
        num++;

        List<CRObject> numberarray = new List<CRObject>();

        for (int i = 0; i < num; i++)
        {
            CRObject obj = GetNumberLayout(i);
            numberarray.Add(obj);
        }
		float div = (Futile.screen.width - 80)/num;
		float offsetx = -Futile.screen.halfWidth + 40;
        numbers = new CRObject[num];
        for (int i = 0; i < numberarray.Count; i++)
        {
            numbers[i] = numberarray[i];
            numberarray[i].x = offsetx;
			offsetx += div + numberarray[i].width / 2;
            AddChild(numberarray[i]);
        }


    }

    /// <summary>
    /// Needs LayoutMeters to have run first; out-of-range indices are clamped to the first or last
    /// meter.
    /// </summary>
    public CRObject GetNumberAtIndex(int i)
    {
        if (i < 0)
        {
            i = 0;
        }
        else if (i >= numbers.Length)

        {
            i = numbers.Length - 1;
        }

        return numbers[i];
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int i)
    {
        this.index = i;
    }
}
public class UI_TextPop : FContainer
{
	static UI_TextPop instance;
	public int complete = -1;
	string text;
	OutLinedLabel label;
	float hold;
	float cooldown;
	
	public float width;
	public float height;
	
	public UI_TextPop(string str)
	{
	 	// Only one pop-up shows at a time; a new one replaces the old.
	 	Clear();
		text = str;
		label = new OutLinedLabel("skullboy2", str);
        label.HideLabel();
        AddChild(label);
		width = label.width;
		height = label.height;
		cooldown = .35f;
		
		instance = this;
		
		
	}
	

	
	public static bool Active()
    {
        if (instance != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
	
	/// <summary>
	/// Stages: -1 waits 0.35s hidden, 0 shows the skullboy2 label for 0.4s, 1 swaps in a skullboy
	/// label held for 0.1s per character, 2 hides it and waits 0.2s, 3 tells the static Update to
	/// remove the pop-up.
	/// </summary>
	public void UpdateMethod()
	{
		if(complete == -1)
		{
			cooldown -= Time.deltaTime;
			if(cooldown <= 0)
			{
				complete = 0;
				cooldown = .4f;
				label.ShowLabel();
			}
		}else if(complete == 0)
		{
			cooldown -= Time.deltaTime;
			if(cooldown <= 0)
			{
				label.RemoveAllChildren();
				label.RemoveFromContainer();
				label = null;
				label = new OutLinedLabel("skullboy", text);
				AddChild(label);
				complete = 1;
				
				// Reading time grows with the text: 10 characters are held for 1 second.
				cooldown = 0.1f *text.Length;
			}
		}else if(complete == 1){
			cooldown -= Time.deltaTime;
			if(cooldown <= 0)
			{
				
				cooldown = 0.2f;
				label.HideLabel();
				complete = 2;
				
			}
		}else if(complete == 2 )
		{
			cooldown -= Time.deltaTime;
			if(cooldown < 0)
			{
				complete = 3;
				
				
			}
		}
		
	}
	
	public static void Update()
	{
		if(instance != null)
		{
			instance.UpdateMethod();
			if(instance.complete == 3)
			{
				Clear();
			}
		}
	
	}
	
	public static void Clear()
    {
        if (instance != null)
        {
            instance.RemoveAllChildren();
            instance.RemoveFromContainer();
            instance = null;
        }
    }
	
}
public class Weapon
{
	public int power;
	public int length = 1;
	public int width = 1;
	public string name;
	public int maxTargets = 1;
	public bool sticky;
	public bool onFire;
	public AttackSprite attackSprite;
	public Weapon()
	{
	}

}
