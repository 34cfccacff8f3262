/*
 * A debug overlay of IMGUI buttons that jump to app screens. Build attaches it to a GameObject.
 * OnGUI draws every button on each GUI event, and a click passes the button's two codes to
 * AppMove.Action. Buttons sit on a grid of 100-pixel columns and 40-pixel rows, starting at (10,
 * 20).
 */
using UnityEngine;

public class AppMoveTester : MonoBehaviour {
	public AppMoveTester() {
	}

	/// <summary>
	/// AddComponent adds a new instance on every call, so two calls on the same object draw the
	/// overlay twice.
	/// </summary>
	public static AppMoveTester Build(GameObject goParent) {
		return goParent.AddComponent<AppMoveTester>();
	}

	private void OnGUI() {
		// The style is rebuilt on every OnGUI call by copying the skin's button style and
		// shrinking its font to 10.
		GUIStyle style = new GUIStyle(GUI.skin.button);
		style.fontSize = 10;

		// Position is x = 10 + 100·column and y = 20 + 40·row. This first button is column 0, row
		// 0, at (10, 20).
		Act(10 + (100*0), 20+(40*0), style, 100, 0, "메인 메뉴");
		Act(10 + (100*0), 20+(40*1), style, 110, 0, "게임 설정(옵션)");

		Act(10 + (100*0), 20+(40*2), style, 120, 0, "인벤 메일목록");
		Act(10 + (100*0), 20+(40*3), style, 120, 1, "인벤 보관함");
		Act(10 + (100*0), 20+(40*4), style, 120, 2, "인벤 교환");

		Act(10 + (100*0), 20+(40*5), style, 200, 0, "구단관리 로비");
		Act(10 + (100*0), 20+(40*6), style, 200, 1, "구단관리 로스터 A");
		// Column 0 holds rows 0 to 6, so this entry moves on to column 1, row 0, at (110, 20).
		Act(10 + (100*1), 20+(40*0), style, 200, 2, "구단관리 로스터 B");
		Act(10 + (100*1), 20+(40*1), style, 200, 3, "구단관리 선수보관함");
		Act(10 + (100*1), 20+(40*2), style, 200, 4, "구단관리 트레이드");
		Act(10 + (100*1), 20+(40*3), style, 200, 5, "구단관리 선수육성 (강화)");
		Act(10 + (100*1), 20+(40*4), style, 200, 6, "구단관리 선수육성 (트레이닝)");

		// Column 1, row 5 is left empty; this entry lands on row 6 at (110, 260).
		Act(10 + (100*1), 20+(40*6), style, 210, 0, "선수영입 로비");
		Act(10 + (100*2), 20+(40*0), style, 210, 1, "선수영입 이적시장");
		Act(10 + (100*2), 20+(40*1), style, 210, 2, "선수영입 스카우트");
		Act(10 + (100*2), 20+(40*2), style, 210, 3, "선수영입 선수조각");

		Act(10 + (100*2), 20+(40*3), style, 300, 0, "미션 로비");
		Act(10 + (100*2), 20+(40*4), style, 300, 1, "미션 일일미션");
		Act(10 + (100*2), 20+(40*5), style, 300, 2, "미션 업적");
		Act(10 + (100*2), 20+(40*6), style, 300, 3, "미션 선수수집");
		Act(10 + (100*3), 20+(40*0), style, 300, 4, "미션 명예의전당");
		
		Act(10 + (100*3), 20+(40*1), style, 400, 0, "친구 목록");
		Act(10 + (100*3), 20+(40*2), style, 400, 1, "친구 초대");
		Act(10 + (100*3), 20+(40*3), style, 400, 2, "친구 맺기");

		Act(10 + (100*3), 20+(40*4), style, 500, 0, "게임모드 로비");
		Act(10 + (100*3), 20+(40*5), style, 510, 0, "게임모드 시즌");
		Act(10 + (100*3), 20+(40*6), style, 520, 2, "게임모드 대전(시뮬)");
		// Row 7 gives y = 300, one row lower than any other column uses.
		Act(10 + (100*3), 20+(40*7), style, 520, 1, "게임모드 대전(액션)");

		Act(10 + (100*4), 20+(40*0), style, 530, 0, "게임모드 홈런");
		Act(10 + (100*4), 20+(40*1), style, 540, 0, "게임모드 턴대전");

		// Column 4, row 2 is skipped, so this group starts at row 3.
		Act(10 + (100*4), 20+(40*3), style, 200, 7, "구단관리 장비장착");
		Act(10 + (100*4), 20+(40*4), style, 200, 8, "구단관리 장비조합");
		Act(10 + (100*4), 20+(40*5), style, 200, 9, "구단관리 유니폼");

		Act(10 + (100*5), 20+(40*0), style, 800, 0, "상점 핫");
		// Some shop buttons share a label and differ only in the second code (100 and 101 here),
		// so the label alone does not tell which target a button opens.
		Act(10 + (100*5), 20+(40*1), style, 800, 100, "상점 패키지");
		Act(10 + (100*5), 20+(40*2), style, 800, 101, "상점 패키지");
		Act(10 + (100*5), 20+(40*3), style, 800, 200, "상점 선수팩");
		Act(10 + (100*5), 20+(40*4), style, 800, 201, "상점 선수팩");
		Act(10 + (100*5), 20+(40*5), style, 800, 300, "상점 아이템");
		Act(10 + (100*5), 20+(40*6), style, 800, 301, "상점 아이템");

		Act(10 + (100*6), 20+(40*0), style, 800, 400, "상점 유니폼");
		Act(10 + (100*6), 20+(40*1), style, 800, 500, "상점 마일리지");
		Act(10 + (100*6), 20+(40*2), style, 800, 501, "상점 마일리지");
		Act(10 + (100*6), 20+(40*3), style, 800, 600, "상점 캐시충전");
		Act(10 + (100*6), 20+(40*4), style, 800, 601, "상점 골드충전");
		Act(10 + (100*6), 20+(40*5), style, 800, 700, "상점 기타");
		Act(10 + (100*6), 20+(40*6), style, 800, 800, "상점 월정액");

		Act(10 + (100*7), 20+(40*0), style, 800, 810, "상점 연쇄상품");
		Act(10 + (100*7), 20+(40*1), style, 800, 820, "상점 월간미션상품");

		Act(10 + (100*7), 20+(40*2), style, 900, 0, "룰렛");
		Act(10 + (100*7), 20+(40*3), style, 900, 1, "룰렛 (골드)");
		Act(10 + (100*7), 20+(40*4), style, 900, 2, "룰렛 (캐시)");
	}

	void Act(int x, int y, GUIStyle style, int val1, int val2, string Title) {
		// The 98×38 rect leaves a 2-pixel gap inside each 100×40 cell. GUI.Button returns true
		// only on the event where the click happens, so Action runs once per click.
		if (GUI.Button(new Rect(x, y, 98, 38), Title, style)) {
			AppMove.Action(val1, val2);
		}
	}
};
