// Stand-in for the EZGUI interface kit (global namespace): panels and the panel manager. A manager's
// panels are its direct children; bringing one in dismisses the shown one and activates it, so that
// its scripts' OnEnable and Start run.
using System.Collections.Generic;
using UnityEngine;

public class UIPanelBase : MonoBehaviour {
	public int index;
}

public class UIPanel : UIPanelBase { }

public class UIPanelManager : MonoBehaviour {
	List<UIPanelBase> Panels() {
		List<UIPanelBase> panels = new List<UIPanelBase>();
		for (int i = 0; i < transform.childCount; i++) {
			UIPanelBase p = transform.GetChild(i).GetComponent<UIPanelBase>();
			if (p != null) panels.Add(p);
		}
		return panels;
	}

	/// <summary>Host reading: the panel shown, or null.</summary>
	public UIPanelBase CurrentPanel {
		get {
			foreach (UIPanelBase p in Panels()) if (p.gameObject.activeSelf) return p;
			return null;
		}
	}

	public void BringIn(int panelIndex) {
		foreach (UIPanelBase p in Panels()) {
			if (p.index == panelIndex) {
				BringIn(p);
				return;
			}
		}
	}

	public void BringIn(UIPanelBase panel) {
		Dismiss();
		panel.gameObject.SetActive(true);
	}

	public void Dismiss() {
		foreach (UIPanelBase p in Panels()) p.gameObject.SetActive(false);
	}
}
