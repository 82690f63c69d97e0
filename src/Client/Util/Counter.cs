/*
 * Tracks elapsed seconds toward a target clamped to zero or more: Increase adds non-negative
 * deltas and reports whether the target is reached, GetPercentage gives progress from 0 to 1,
 * Reset zeroes progress, Refine swaps the target and keeps progress, and Exceed jumps straight to
 * the target.
 */
using UnityEngine;

namespace Client.Util {
  public class Counter {
    // seconds
    private float _totalSeconds;
    private float _currentSeconds;

    public Counter(float seconds) {
      _totalSeconds = Mathf.Max(0, seconds);
    }

    public void Reset() {
      _currentSeconds = 0;
    }

    public float GetPercentage() {
      return Mathf.Clamp01(_currentSeconds / _totalSeconds);
    }

    public void Refine(float seconds) {
      _totalSeconds = Mathf.Max(0, seconds);
    }

    /// returns if is exceed targeted time
    public bool	Increase(float deltaSeconds) {
      deltaSeconds = Mathf.Max(0, deltaSeconds);
      _currentSeconds += deltaSeconds;
      return IsExceed ();
    }

    public bool IsExceed() {
      return _currentSeconds >= _totalSeconds;
    }

    public void	Exceed() {
      _currentSeconds = _totalSeconds;
    }
  }
}
