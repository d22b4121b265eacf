/// <summary>
/// A vertical popup menu of ITEM_W by ITEM_H rows, plus a timed map banner. ShowAt and its centred
/// and bottom variants place the list. Update, run once a frame, performs the tapped row or hides
/// the menu on a tap outside, consuming the click either way. Paint draws a black block with the
/// captions centred in each row.
/// </summary>
public class MenuUI
{
	public bool showMenu;

	public EffectList menuItems;

	public int menuX;

	public int menuY;

	public int selected;

	public const int ITEM_W = 70;

	public const int ITEM_H = 30;

	public void ShowAt(EffectList menu, int x, int y)
	{
		this.menuItems = menu;
		this.menuX = x;
		this.menuY = y;
		// An empty list leaves the menu hidden.
		this.showMenu = menu.c() > 0;
	}

	public void ShowCentered(EffectList menu, int pos)
	{
		// Centring example: 3 items on a 320 by 240 screen give x = (320-70)/2 = 125 and y =
		// (240-90)/2 = 75.
		this.ShowAt(menu, (UiManager.screenWidth - ITEM_W) / 2, (UiManager.screenHeight - menu.c() * ITEM_H) / 2);
	}

	public void ShowAtBottom(EffectList menu, int pos)
	{
		this.ShowAt(menu, (UiManager.screenWidth - ITEM_W) / 2, UiManager.screenHeight - menu.c() * ITEM_H);
	}

	public void Update()
	{
		if (!this.showMenu)
		{
			return;
		}
		if (!UiManager.isPointerReleased || !UiManager.isPointerClicked)
		{
			return;
		}
		for (int i = 0; i < this.menuItems.c(); i++)
		{
			if (UiManager.IsPointerIn(this.menuX, this.menuY + i * ITEM_H, ITEM_W, ITEM_H))
			{
				UiManager.isPointerReleased = (UiManager.isPointerClicked = false);
				MenuItem item = (MenuItem)this.menuItems.Get(i);
				this.selected = i;
				// Close runs before Perform, so an action that opens a new menu keeps it rather
				// than having it cleared afterwards.
				MenuUI.Close();
				item.Perform();
				return;
			}
		}
		// A tap outside every row is still consumed, so it does not fall through to what lies
		// beneath.
		UiManager.isPointerReleased = (UiManager.isPointerClicked = false);
		MenuUI.Hide();
	}

	public static void Hide()
	{
		UiManager.menu.showMenu = false;
	}

	public static void Close()
	{
		MenuUI.Hide();
		UiManager.menu.menuItems = null;
	}

	public static void ShowBanner(string map, string zone, int time)
	{
		MenuUI.bannerMap = map;
		MenuUI.bannerZone = zone;
		MenuUI.bannerTime = time;
	}

	public static string bannerMap;

	public static string bannerZone;

	public static int bannerTime;

	public static void DrawBanner(Canvas canvas)
	{
		if (MenuUI.bannerTime > 0)
		{
			// bannerTime counts draws: it drops by one each time DrawBanner runs, so 60 shows the
			// banner for 60 paints.
			MenuUI.bannerTime--;
			ColorCodes.defaultFont.DrawOutlined(canvas, MenuUI.bannerMap, UiManager.screenWidth / 2, UiManager.screenHeight / 3, 2, ColorCodes.outlineFont);
			ColorCodes.defaultFont.DrawOutlined(canvas, MenuUI.bannerZone, UiManager.screenWidth / 2, UiManager.screenHeight / 3 + 14, 2, ColorCodes.outlineFont);
		}
	}

	public void Paint(Canvas canvas)
	{
		canvas.SetColor(0);
		canvas.FillRect(this.menuX, this.menuY, ITEM_W, this.menuItems.c() * ITEM_H);
		for (int i = 0; i < this.menuItems.c(); i++)
		{
			ColorCodes.defaultFont.DrawString(canvas, ((MenuItem)this.menuItems.Get(i)).caption, this.menuX + ITEM_W / 2, this.menuY + i * ITEM_H + 9, 2);
		}
	}
}
