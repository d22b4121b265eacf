using System;

public class ChatCommands : IValueSink, IStringSink {

	public void Write(string text, string extra) {
		if(ChatField.GetInstance().tfChat.GetText() == null|| ChatField.GetInstance().tfChat.GetText().Equals(string.Empty) || text == null || text.Equals(string.Empty)) {
			ChatField.GetInstance().isShow = false;
			ResetChatInput();
		} else if(ChatField.GetInstance().strChat.Equals(upgradeCommands[0])) {
			try {
				int amount = Int32.Parse(ChatField.GetInstance().tfChat.GetText());
				if((ChatCommands.upgradeKind == 0 || ChatCommands.upgradeKind == 1) && amount % 20 != 0) {
					WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",57868),0);
					return;
				}
				if(ChatCommands.upgradeKind == 0 || ChatCommands.upgradeKind == 1) {
					amount /= 20;
				}
				Network.GetInstance().UpgradeStat(ChatCommands.upgradeKind,amount);
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",62869),0);
			}
			catch {
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",63509),0);
			}
			ResetChatInput();
		} else if(ChatField.GetInstance().strChat.Equals(confirmCommands[0])) {
			try {
				int amount = Int32.Parse(ChatField.GetInstance().tfChat.GetText());
				if((ChatCommands.upgradeKind == 0 || ChatCommands.upgradeKind == 1) && amount % 20 != 0) {
					WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",57868),0);
					return;
				}
				if(ChatCommands.upgradeKind == 0 || ChatCommands.upgradeKind == 1) {
					amount /= 20;
				}
				int current = PlayerCharacter.k().cHPGoc / 20;
				if(ChatCommands.upgradeKind == 1) {
					current = PlayerCharacter.k().cMPGoc / 20;
				}
				if(ChatCommands.upgradeKind == 2) {
					current = PlayerCharacter.k().cDamGoc;
				}
				if(ChatCommands.upgradeKind == 3) {
					current = PlayerCharacter.k().cDefGoc;
				}
				if(ChatCommands.upgradeKind == 4) {
					current = PlayerCharacter.k().cCriticalGoc;
				}
				if(amount <= current) {
					WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",63509),0);
					return;
				}
				Network.GetInstance().UpgradeStat(ChatCommands.upgradeKind,amount - current);
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",62869),0);
			}
			catch {
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",63509),0);
			}
			ResetChatInput();
		} else if(ChatField.GetInstance().strChat.Equals(ChatCommands.damageCommands[0])) {
			try {
				int amount = Int32.Parse(ChatField.GetInstance().tfChat.GetText());
				ChatCommands.damageThreshold = amount;
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",58753) + Logger.FormatNumber(amount),0);
			}
			catch {
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",58783),0);
			}
			ResetChatInput();
		} else if(ChatField.GetInstance().strChat.Equals(ChatCommands.hpCommands[0])) {
			try {
				int amount = Int32.Parse(ChatField.GetInstance().tfChat.GetText());
				ChatCommands.hpThreshold = amount;
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",58811) + Logger.FormatNumber(amount),0);
			}
			catch {
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",62444),0);
			}
			ResetChatInput();
		} else if(ChatField.GetInstance().strChat.Equals(ChatCommands.mpCommands[0])) {
			try {
				int amount = Int32.Parse(ChatField.GetInstance().tfChat.GetText());
				ChatCommands.mpThreshold = amount;
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",60170) + Logger.FormatNumber(amount),0);
			}
			catch {
				WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",61438),0);
			}
			ResetChatInput();
		}
	}
	public void Flush() {
	}
	public void SetValue(int action,object value) {
		switch(action) {
		case 1: {
			ShowStatusMenu();
			break;
		}
		case 2: {
			ShowUpgradeMenu();
			break;
		}
		case 3: {
			ChatCommands.autoModeEnabled = !ChatCommands.autoModeEnabled;
			WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("",57791) + ((ChatCommands.autoModeEnabled == true) ? StringDecoder.DecodeWithExpiry("",59399) : StringDecoder.DecodeWithExpiry("",61065)),0);
			break;
		}
		case 4: {
			ChatField.GetInstance().strChat = ChatCommands.damageCommands[0];
			ChatField.GetInstance().tfChat.name = ChatCommands.damageCommands[1];
			ChatField.GetInstance().OpenTo(ChatCommands.Instance(),string.Empty);
			break;
		}
		case 5: {
			ChatField.GetInstance().strChat = ChatCommands.hpCommands[0];
			ChatField.GetInstance().tfChat.name = ChatCommands.hpCommands[1];
			ChatField.GetInstance().OpenTo(ChatCommands.Instance(),string.Empty);
			break;
		}
		case 6: {
			ChatField.GetInstance().strChat = ChatCommands.mpCommands[0];
			ChatField.GetInstance().tfChat.name = ChatCommands.mpCommands[1];
			ChatField.GetInstance().OpenTo(ChatCommands.Instance(),string.Empty);
			break;
		}
		case 7: {
			ChatCommands.ShowUpgradeConfirm(0);
			break;
		}
		case 8: {
			ChatCommands.ShowUpgradeConfirm(1);
			break;
		}
		case 9: {
			ChatCommands.ShowUpgradeConfirm(2);
			break;
		}
		case 10: {
			ChatCommands.ShowUpgradeConfirm(3);
			break;
		}
		case 11: {
			ChatCommands.ShowUpgradeConfirm(4);
			break;
		}
		case 12: {
			ChatCommands.upgradeKind = (int)value;
			UiManager.bny.isShow = false;
			ChatField.GetInstance().strChat = ChatCommands.upgradeCommands[0];
			ChatField.GetInstance().tfChat.name = ChatCommands.upgradeCommands[1];
			ChatField.GetInstance().OpenTo(ChatCommands.Instance(),string.Empty);
			break;
		}
		case 13: {
			ChatCommands.upgradeKind = (int)value;
			UiManager.bny.isShow = false;
			ChatField.GetInstance().strChat = ChatCommands.confirmCommands[0];
			ChatField.GetInstance().tfChat.name = ChatCommands.confirmCommands[1];
			ChatField.GetInstance().OpenTo(ChatCommands.Instance(),string.Empty);
			break;
		}
		}
	}
	public static void ShowMainMenu() {
		ChatCommands.PrepareMenu();
		EffectList menu = new EffectList();
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",62220),ChatCommands.Instance(),1,null));
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",59243),ChatCommands.Instance(),2,null));
		UiManager.menu.ShowCentered(menu,3);
	}
	public static void ShowStatusMenu() {
		EffectList menu = new EffectList();
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",59321) + ((ChatCommands.autoModeEnabled == true) ? StringDecoder.DecodeWithExpiry("",59244) : StringDecoder.DecodeWithExpiry("",61078)),ChatCommands.Instance(),3,null));
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",61994) + Logger.FormatNumber(ChatCommands.damageThreshold) + StringDecoder.DecodeWithExpiry("",61182),ChatCommands.Instance(),4,null));
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",59410) + Logger.FormatNumber(ChatCommands.hpThreshold) + StringDecoder.DecodeWithExpiry("",61182),ChatCommands.Instance(),5,null));
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",58803) + Logger.FormatNumber(ChatCommands.mpThreshold) + StringDecoder.DecodeWithExpiry("",61182),ChatCommands.Instance(),6,null));
		UiManager.menu.ShowCentered(menu,3);
	}
	public static void ShowUpgradeMenu() {
		EffectList menu = new EffectList();
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",58218),ChatCommands.Instance(),7,null));
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",60336),ChatCommands.Instance(),8,null));
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",63597),ChatCommands.Instance(),9,null));
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",62394),ChatCommands.Instance(),10,null));
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",59709),ChatCommands.Instance(),11,null));
		UiManager.menu.ShowCentered(menu,3);
	}
	public static void ShowUpgradeConfirm(int kind) {
		EffectList menu = new EffectList();
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",59259),ChatCommands.Instance(),12,kind));
		menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("",61993),ChatCommands.Instance(),13,kind));
		UiManager.menu.ShowCentered(menu,3);
	}
	static void ResetChatInput() {
		ChatField.GetInstance().strChat = StringDecoder.DecodeWithExpiry("",63150);
		ChatField.GetInstance().tfChat.name = StringDecoder.DecodeWithExpiry("",59223);
		ChatField.GetInstance().isShow = false;
	}
	static void PrepareMenu() {
	}
	public static void ApplyAutoUpgrades() {
		if(PlayerCharacter.k().cDamGoc < ChatCommands.damageThreshold) {
			long potential = PlayerCharacter.k().cTiemNang;
			long cost = PlayerCharacter.k().cDamGoc * 100;
			if(potential > cost && UiManager.frameCount % 20 == 0) {
				Network.GetInstance().UpgradeStat(2,1);
			}
		}
		else if(PlayerCharacter.k().cHPGoc < ChatCommands.hpThreshold) {
			if((PlayerCharacter.k().cTiemNang > PlayerCharacter.k().cHPGoc + 1000) && UiManager.frameCount % 20 == 0) {
				Network.GetInstance().UpgradeStat(0,1);
			}
		}
		else if((PlayerCharacter.k().cMPGoc < ChatCommands.mpThreshold) && (PlayerCharacter.k().cTiemNang > PlayerCharacter.k().cMPGoc + 1000) && UiManager.frameCount % 20 == 0) {
			Network.GetInstance().UpgradeStat(1,1);
		}
	}
	private static ChatCommands instance;
	public static int upgradeKind;
	public static bool autoModeEnabled;
	public static int damageThreshold;
	public static int hpThreshold;
	public static int mpThreshold;
	public static string[] damageCommands;
	public static string[] hpCommands;
	public static string[] mpCommands;
	public static string[] upgradeCommands;
	public static string[] confirmCommands;
	public static ChatCommands Instance() {
		if(ChatCommands.instance == null) {
			ChatCommands.instance = new ChatCommands();
		}
		return ChatCommands.instance;
	}
	public static void UpdateIfEnabled() {
		if(ChatCommands.autoModeEnabled == true) {
			ChatCommands.ApplyAutoUpgrades();
		}
	}
	static ChatCommands() {
		ChatCommands.damageCommands = new string[]{StringDecoder.DecodeWithExpiry("",57389),StringDecoder.DecodeWithExpiry("",57666)};
		ChatCommands.hpCommands = new string[]{StringDecoder.DecodeWithExpiry("",61967),StringDecoder.DecodeWithExpiry("",59003)};
		ChatCommands.mpCommands = new string[]{StringDecoder.DecodeWithExpiry("",59097),StringDecoder.DecodeWithExpiry("",57770)};
		ChatCommands.upgradeCommands = new string[]{StringDecoder.DecodeWithExpiry("",63245),StringDecoder.DecodeWithExpiry("",58298)};
		ChatCommands.confirmCommands = new string[]{StringDecoder.DecodeWithExpiry("",62526),StringDecoder.DecodeWithExpiry("",58298)};
	}
}
