// The Unity player's part that the editor would have saved: the two scenes and the prefabs that the
// scripts load, built from the game's real classes (editor scenes and prefabs are not written).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The order of the Add calls sets the scene numbers: index 0 builds a single object carrying
	/// LoginScene, index 1 runs Table. Prefab keys are the paths that scripts pass to
	/// Resources.Load, which hands back an object holding the matching builder.
	/// </summary>
	public static void Register()
	{
		Engine.scenes.Add(() => new GameObject("LoginScene").AddComponent<LoginScene>());
		Engine.scenes.Add(Table);
		Engine.prefabs["Prefabs/CardBase"] = Card;
		Engine.prefabs["Prefabs/UI_BackdropItem"] = () => Prefab(typeof(UIBackdropItem));
		Engine.prefabs["Prefabs/UI_CardBackItem"] = () => Prefab(typeof(UICardBackItem));
		Engine.prefabs["Prefabs/UI_Daily2Item"] = () => Prefab(typeof(UIDaily2Item));
		Engine.prefabs["Prefabs/UI_Daily3Item"] = () => Prefab(typeof(UIDaily3Item));
		Engine.prefabs["Prefabs/UI_Daily3HistoryItem"] = () => Prefab(typeof(UIDaily3HistoryItem));
		Engine.prefabs["Prefabs/Date"] = () => Prefab(typeof(UIDate));
	}

	/// <summary>
	/// Scene 1, built under an inactive root so that every field is set before Awake.
	/// </summary>
	static void Table()
	{
		GameObject root = new GameObject("UIRoot");
		// Every child made below inherits this inactive state, so CardSlot.Awake computes
		// baseDepth only after Slot has set anchorIndex; for example, index 6 gives 120.
		root.SetActive(false);
		root.AddComponent<UIRoot>();
		GameObject table = Child(root, "Table");
		GameControl gc = table.AddComponent<GameControl>();
		gc.uiTable = Child(table, "uiTable");
		// The anchor indices that Move records are laid out here: sites 0 to 3, deck 4, draw 5,
		// columns 6 to 12. Column i sits at x = -300 + i*100, so index 12 is at x = 300.
		gc.cardDeck = Slot<CardDeck>(gc.uiTable, 4, -300, 200);
		gc.cardDraw = Slot<CardDraw>(gc.uiTable, 5, -100, 200);
		for (int i = 0; i < 4; i++)
			gc.cardSiteList.Add(Slot<CardSite>(gc.uiTable, i, i * 100, 200));
		for (int i = 0; i < 7; i++)
			gc.cardAnchorList.Add(Slot<CardAnchor>(gc.uiTable, 6 + i, -300 + i * 100, 60));
		// The fields set above are no longer null, so Fill keeps them. It creates every other null
		// object field, including the dialogs that the lines below reach into.
		Fill(gc);
		gc.uiDailyBtnTip.SetActive(false);

		UIOption option = gc.uiOption;
		// With these names, UIAtlas.GetSprite returns any of the three names and null for every
		// other name.
		option.uiCardBack.uiCardBackAtlas.spriteNames.AddRange(new[] { "Card-Back-BG-01", "Card-Back-BG-02", "Card-Back-BG-03" });
		option.uiCardFront.uiCardFrontList = Children(option.uiCardFront.gameObject, "uiCardFront", 2);
		UIDaily2 board = gc.uiDaily2;
		// Group 1 makes the two tabs exclusive, so turning one on turns the other off. The day
		// toggles use group 0 and each flips on its own.
		board.uiTabToggle = Toggles(board.gameObject, "uiTabToggle", 2, 1);
		board.todayList = Children(board.gameObject, "today", 7);
		board.day7List = Children(board.gameObject, "day7", 7);
		board.uiDay7Toggle = Toggles(board.gameObject, "uiDay7Toggle", 7, 0);
		board.uiDay7Record = Children(board.gameObject, "uiDay7Record", 7);
		gc.uiDaily3.uiDailyItemGoList = Children(gc.uiDaily3.gameObject, "day", 7).ConvertAll(go => go.transform);
		gc.uiDaily3.uiDailyHistoryItemGoList = Children(gc.uiDaily3.gameObject, "history", 7).ConvertAll(go => go.transform);
		gc.uiDaily.uiDailyInfo.uiPageList = Children(gc.uiDaily.uiDailyInfo.gameObject, "page", 3);
		// Only page0 stays active, so it is the only page that show prints.
		gc.uiDaily.uiDailyInfo.uiPageList.ForEach(page => page.SetActive(page.name == "page0"));

		Fill(Child(root, "UITop").AddComponent<UITop>());
		UIBottom bottom = Child(root, "UIBottom").AddComponent<UIBottom>();
		bottom.transform.localPosition = new Vector3(0, -280, 0);
		bottom.uiTween = Tween<TweenPosition>(bottom.gameObject);
		// from is taken from the position just set, so the tween runs from y = -280 to y = -380.
		bottom.uiTween.from = bottom.transform.localPosition;
		bottom.uiTween.to = new Vector3(0, -380, 0);
		bottom.uiUpDownBtn = Child(bottom.gameObject, "uiUpDownBtn");
		bottom.uiTweenUpdownBtn = Tween<TweenPosition>(bottom.uiUpDownBtn);
		bottom.uiTweenUpdownBtn.to = new Vector3(0, 60, 0);
		// Fill comes after the tweens and the button are assigned, so it does not replace them
		// with bare children.
		Fill(bottom);
		// wired as the editor's inspector does: the button calls UIBottom.OnGooglePlusBtn by name
		EventDelegate.Set(Child(bottom.gameObject, "uiGooglePlusBtn").AddComponent<UIButton>().onClick,
			() => bottom.gameObject.SendMessage("OnGooglePlusBtn"));
		// Activation comes last so that every Awake below the root sees the finished fields.
		root.SetActive(true);
	}

	static T Slot<T>(GameObject parent, int anchorIndex, int x, int y) where T : CardSlot
	{
		// Only the deck (4) and the draw pile (5) are unique and keep the bare type name. The
		// others get a suffix, as in CardAnchor_6, which gives paths that Player.Find can tell
		// apart.
		T slot = Child(parent, typeof(T).Name + (anchorIndex < 4 || anchorIndex > 5 ? "_" + anchorIndex : "")).AddComponent<T>();
		slot.anchorIndex = anchorIndex;
		slot.transform.localPosition = new Vector3(x, y, 0);
		return slot;
	}

	/// <summary>
	/// The card: two styles, each with its sprites, shadows, and an Animation whose clips end in
	/// CardShake's events; four particles; sprites of a card's size.
	/// </summary>
	static GameObject Card()
	{
		GameObject go = new GameObject("CardBase");
		go.SetActive(false);
		CardBase card = go.AddComponent<CardBase>();
		card.tweenPosition = Tween<TweenPosition>(go);
		card.tweenPosition.duration = 0.25f;
		card.depthPanel = go.AddComponent<UIPanel>();
		// Fill runs before the loop, so any null list field becomes an empty list that the loop
		// can Add to.
		Fill(card);
		for (int s = 1; s <= 2; s++) {
			GameObject style = Child(go, "style" + s);
			card.styleGo.Add(style);
			Animation ani = style.AddComponent<Animation>();
			// The first clip added becomes the default one for Play(). When a clip ends, its event
			// message is sent to the style object, where CardShake sits.
			ani.AddClip("AM_Card_Show", 0.3f, "OnFlipStop");
			ani.AddClip("AM_Card_Shake", 0.3f, "OnShakeStop");
			card.aniStyle.Add(ani);
			card.shakeStyle.Add(style.AddComponent<CardShake>());
			card.cardColorStyle.Add(CardSprite(style, "cardColor"));
			card.cardColorBigStyle.Add(CardSprite(style, "cardColorBig"));
			card.cardNumberStyle.Add(CardSprite(style, "cardNumber"));
			card.cardBackStyle.Add(CardSprite(style, "cardBack"));
			card.frontShadowStyle.Add(Child(style, "frontShadow"));
			card.backShadowStyle.Add(Child(style, "backShadow"));
		}
		for (int p = 0; p < 4; p++) {
			GameObject particle = Child(go, "particle" + p);
			particle.AddComponent<UIRenderQueue>();
			// The particles start inactive, so Player.All and Player.Print skip them until the
			// card turns them on.
			particle.SetActive(false);
			card.particleList.Add(particle);
		}
		return go;
	}

	static UISprite CardSprite(GameObject parent, string name)
	{
		UISprite sprite = Child(parent, name).AddComponent<UISprite>();
		sprite.width = 80;
		sprite.height = 110;
		return sprite;
	}

	static GameObject Prefab(Type type)
	{
		GameObject go = new GameObject(type.Name);
		go.SetActive(false);
		Fill(go.AddComponent(type));
		return go;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static List<GameObject> Children(GameObject parent, string name, int count)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < count; i++) {
			list.Add(Child(parent, name + i));
			// Siblings are stacked 40 units apart going down; for example, i = 2 sits at y = -80.
			list[i].transform.localPosition = new Vector3(0, -40 * i, 0);
		}
		return list;
	}

	static List<UIToggle> Toggles(GameObject parent, string name, int count, int group)
	{
		return Children(parent, name, count).ConvertAll(go => {
			UIToggle toggle = go.AddComponent<UIToggle>();
			toggle.group = group;
			return toggle;
		});
	}

	static T Tween<T>(GameObject go) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		// A disabled tween does not advance in Update until Play sets enabled again.
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// Fills each empty field of the component, as the inspector would: a string with "", a list with an empty list, an
	/// object or component with a child named after the field carrying that type, itself filled.
	/// Whatever has a Show method starts hidden; tweens start still.
	/// </summary>
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			// Value-type fields box to non-null and are never touched, and neither are lists
			// already built by initializers.
			if (f.GetValue(c) != null)
				continue;
			if (t == typeof(string))
				f.SetValue(c, "");
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				f.SetValue(c, Activator.CreateInstance(t));
			else if (t == typeof(GameObject))
				f.SetValue(c, Child(c.gameObject, f.Name));
			else if (t == typeof(Transform))
				f.SetValue(c, Child(c.gameObject, f.Name).transform);
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) {
				// The part is filled recursively, so nested dialogs get their own children.
				// Abstract component types are left null.
				Component part = Child(c.gameObject, f.Name).AddComponent(t);
				f.SetValue(c, part);
				Fill(part);
				if (part is UITweener tween)
					tween.enabled = false;
				// GetMember finds any public member named Show, including inherited ones, so every
				// UIDialog starts inactive.
				if (t.GetMember("Show").Length > 0)
					part.gameObject.SetActive(false);
			}
		}
	}
}
