/*
 * Publishes the most recently awakened StatusBarUI as the static Instance.
 */
using UnityEngine;

public class StatusBarUI : MonoBehaviour {
  void Awake() {
    Instance = this;
  }
  public static StatusBarUI Instance { get; private set; }
}
