using System;
using System.IO;
using UnityEngine;

public class Main : MonoBehaviour
{
	public static bool abu;

	public static bool abv;

	public static bool abw;

	public static bool l;

	public static sbyte r;

	public Session session;

	public void Start()
	{
		AppSettings.Start();
		this.Open();
	}

	public void Open()
	{
		new UiManager();
		string[] server = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "server.txt"));
		this.session = new Session(CharacterPacketHandler.GetFirstInstance());
		this.session.Connect(server[0].Trim(), int.Parse(server[1].Trim()));
	}

	public void Update()
	{
		this.session.Update();
		UiManager.bz();
		if (Input.GetMouseButtonDown(0))
		{
			UiManager.Tap((int)Input.mousePosition.x, Screen.height - (int)Input.mousePosition.y);
		}
		bool chat = ChatField.d().isShow || UiManager.boe.isShow || UiManager.bny.chatTField?.isShow == true || UiManager.bnz?.chatTField?.isShow == true;
		foreach (char a in Input.inputString)
		{
			if (chat)
			{
				ChatInputField.a(a);
			}
			else if (a < UiManager.bmo.Length)
			{
				UiManager.bmo[a] = UiManager.bmq[a] = true;
			}
		}
		ChatField.d().i();
		UiManager.boe.i();
		UiManager.bne++;
		UiManager.bmc = Environment.TickCount64;
		UiManager.bnx.Update();
		if (UiManager.boc != null && UiManager.bms && UiManager.bmt && UiManager.ap(0, UiManager.bnl - MenuUI.ITEM_H, UiManager.bnk, MenuUI.ITEM_H))
		{
			MenuItem command = UiManager.boc[UiManager.bmz * UiManager.boc.Length / UiManager.bnk];
			UiManager.aw();
			UiManager.ar();
			command.b();
		}
		if (DetailPanel.ahr != null && UiManager.bms && UiManager.bmt)
		{
			DetailPanel.ahr.Update();
		}
		if (DetailPanel.ahq != null && UiManager.bms && UiManager.bmt)
		{
			DetailPanel.ahq = null;
			UiManager.ar();
		}
		if (UiManager.bny.isShow)
		{
			UiManager.bny.TickUpdate();
		}
		if (UiManager.bnz != null && UiManager.bnz.isShow)
		{
			UiManager.bnz.TickUpdate();
		}
		UiManager.bnw.fe();
	}

	public void OnGUI()
	{
		UiManager.bnw.ff(new Canvas());
		Canvas a = new Canvas();
		if (UiManager.bny.isShow)
		{
			UiManager.bny.Paint(a);
		}
		if (UiManager.bnz != null && UiManager.bnz.isShow)
		{
			UiManager.bnz.Paint(a);
		}
		UiManager.PaintDialog(a);
		if (UiManager.bnx.showMenu)
		{
			UiManager.bnx.Paint(a);
		}
	}
}
