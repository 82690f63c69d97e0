/*
 * Runs a movie list item's hover, loading and click behaviour as an EventTrigger. Pointer enter
 * and exit set the start and target offsets and the start time. Update then eases the item's local
 * z between 0 and _bigFacter every frame. While the pointer is over the item, Update also keeps
 * resetting the video controller's hidden counter, and it spins a loading image until the video
 * image has a sprite. A click asks the movie list to play the video picked by the clicked object's
 * name, then hides the list.
 */
using Client.ByAndroid.Bridge;
using Client.Util;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Client.UI.Extension
{
    public class MovieItemHoverEffect : EventTrigger
    {
        /// <summary>
        /// Set in Awake from child objects named "Texture" and "LoadingImage"; if either child is
        /// missing, Awake throws a NullReferenceException.
        /// </summary>
        private RectTransform _rectTransform;
        private Image _videoImage;
        private Transform _loadingImageTransform;

        /// <summary>
        /// Lerp endpoints for the local z offset. Both are 0 until the first pointer event, so
        /// Update holds z at 0.
        /// </summary>
        private float _from;
        private float _to;
        private float _startTime;
        private float _speed = 0.15f;
        /// <summary>
        /// Hover target for local z: entering eases z from 0 to -0.1, and exiting eases it from
        /// -0.1 back to 0.
        /// </summary>
        private readonly float _bigFacter = -0.1f;
        private bool _isPointerEnter;

        /// <summary>
        /// Degrees per second that the loading image turns about its z axis while no sprite is set.
        /// </summary>
        public float RotateSpeed = 200.0f;
        private Vector3 _depthDirection;

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
            _videoImage = transform.FindChild("Texture").GetComponent<Image>();
            _loadingImageTransform = transform.FindChild("LoadingImage").GetComponent<RectTransform>();
        }

        /// <summary>
        /// Puts z back to 0 and clears the hover state, so a re-enabled item starts flat even if it
        /// was disabled mid-hover.
        /// </summary>
        private void OnEnable()
        {
            _to = _from = 0.0f;
            _rectTransform.localPosition = new Vector3(_rectTransform.localPosition.x, _rectTransform.localPosition.y,0);
            _isPointerEnter = false;
            _depthDirection = -transform.root.forward;
        }

        private void OnDisable()
        {
            _to = _from = 0.0f;
            _rectTransform.localPosition = new Vector3(_rectTransform.localPosition.x, _rectTransform.localPosition.y, 0);
            _isPointerEnter = false;
        }

        private void Update()
        {
            // Eases over about 6.7 seconds (0.15 * 6.7 ≈ 1) from the last enter or exit.
            float value = Mathf.Lerp(_from, _to, _speed*(Time.time - _startTime));
            _rectTransform.localPosition = new Vector3(_rectTransform.localPosition.x, _rectTransform.localPosition.y, value);
            // Resetting the counter every frame while hovered keeps it from counting up, whatever
            // VideoController does when that count runs out.
            if (_isPointerEnter && null != VideoController.Instance)
            {
                VideoController.Instance.ResetHiddenCounter();
            }

            // A null sprite means the video frame has not arrived yet, so the spinner stays
            // visible until one is assigned.
            if (_videoImage.sprite == null)
            {
                _loadingImageTransform.gameObject.SetActive(true);
                _loadingImageTransform.Rotate( new Vector3(0, 0, Time.deltaTime*RotateSpeed));
            }
            else
            {
                _loadingImageTransform.gameObject.SetActive(false);
            }
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);


            _to = _bigFacter;
            _from = 0;
            _startTime = Time.time;

            _isPointerEnter = true;
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            _to = 0;
            _from = _bigFacter;
            _startTime = Time.time;
            _isPointerEnter = false;
        }


        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            // pointerPress is the object that took the press. Its name goes through
            // Formatter.NumPostfix to choose the video to play.
            var clickedItem = eventData.pointerPress;

            MovieListUI.Instance.PlayVideo(Formatter.NumPostfix(clickedItem.name));
            MovieListUI.Instance.Show(false);
        }
    }
}
