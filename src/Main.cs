/*
 * Unity entry point. Start sets up app settings and opens a session to the host and port read from
 * server.txt. Each frame, Update advances the session and turns mouse and keyboard input into
 * UiManager's pointer and key state, then lets the menu, dialogs and panels act on it. OnGUI
 * paints the scene, panels, dialog and menu in that order, so later ones draw on top.
 */
using System;
using System.IO;
using UnityEngine;

public class Main : MonoBehaviour
{
	public static bool abu;

	public static bool abv;

	public static bool isPC;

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
		// server.txt must hold the host on its first line and the port on its second; a missing
		// file, a file with fewer lines or a non-numeric port throws here.
		string[] server = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "server.txt"));
		this.session = new Session(CharacterPacketHandler.GetFirstInstance());
		this.session.Connect(server[0].Trim(), int.Parse(server[1].Trim()));
	}

	public void Update()
	{
		this.session.Update();
		UiManager.ClearInput();
		if (Input.GetMouseButtonDown(0))
		{
			// Unity's mouse y counts from the bottom, so it is flipped into a top-down y.
			UiManager.Tap((int)Input.mousePosition.x, Screen.height - (int)Input.mousePosition.y);
		}
		// While any text field is open, typed characters go to chat input instead of the key
		// arrays.
		bool chat = ChatField.GetInstance().isShow || UiManager.promptField.isShow || UiManager.bny.chatTField?.isShow == true || UiManager.secondPanel?.chatTField?.isShow == true;
		foreach (char a in Input.inputString)
		{
			if (chat)
			{
				ChatInputField.HandleKey(a);
			}
			else if (a < UiManager.keyPressed.Length)
			{
				UiManager.keyPressed[a] = UiManager.keyHeld[a] = true;
			}
		}
		ChatField.GetInstance().HandleEnter();
		UiManager.promptField.HandleEnter();
		UiManager.frameCount++;
		UiManager.frameTickCount = Environment.TickCount64;
		UiManager.menu.Update();
		if (UiManager.dialogCommands != null && UiManager.isPointerReleased && UiManager.isPointerClicked && UiManager.IsPointerIn(0, UiManager.screenHeight - MenuUI.ITEM_H, UiManager.screenWidth, MenuUI.ITEM_H))
		{
			// The dialog bar is split evenly across the screen width: with 3 commands on a
			// 300-wide screen, x 250 picks 250*3/300 = index 2.
			MenuItem command = UiManager.dialogCommands[UiManager.pointerX * UiManager.dialogCommands.Length / UiManager.screenWidth];
			// The dialog is closed and the pointer cleared before Perform, so the command can open
			// a new dialog without it being closed at once.
			UiManager.CloseDialog();
			UiManager.ClearPointer();
			command.Perform();
		}
		if (DetailPanel.messageDialog != null && UiManager.isPointerReleased && UiManager.isPointerClicked)
		{
			DetailPanel.messageDialog.Update();
		}
		if (DetailPanel.npcChat != null && UiManager.isPointerReleased && UiManager.isPointerClicked)
		{
			DetailPanel.npcChat = null;
			UiManager.ClearPointer();
		}
		if (UiManager.bny.isShow)
		{
			UiManager.bny.TickUpdate();
		}
		if (UiManager.secondPanel != null && UiManager.secondPanel.isShow)
		{
			UiManager.secondPanel.TickUpdate();
		}
		UiManager.bnw.Update();
	}

	public void OnGUI()
	{
		UiManager.bnw.Paint(new Canvas());
		Canvas a = new Canvas();
		if (UiManager.bny.isShow)
		{
			UiManager.bny.Paint(a);
		}
		if (UiManager.secondPanel != null && UiManager.secondPanel.isShow)
		{
			UiManager.secondPanel.Paint(a);
		}
		UiManager.PaintDialog(a);
		if (UiManager.menu.showMenu)
		{
			UiManager.menu.Paint(a);
		}
	}
}
