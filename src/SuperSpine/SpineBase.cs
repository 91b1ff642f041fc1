using UnityEngine;
using System;
using System.Collections.Generic;

namespace SuperSpine {
	/// <summary>
	/// One queued animation: its name, whether it loops, the Spine track it is set on, and a
	/// priority where a higher value is queued nearer the front.
	/// </summary>
	public class AnimationBaseInfos {
		public string Name;
		public bool IsLoop;
		public int TrackIndex;
		public uint Proprity;

		public AnimationBaseInfos(string vName, bool vIsLoop, int vTrackIndex, uint vProprity) {
			Name = vName;
			IsLoop = vIsLoop;
			TrackIndex = vTrackIndex;
			Proprity = vProprity;
		}
	}
		
	/// <summary>
	/// Drives one Spine skeleton from a priority queue; index 0 of the queue is always the
	/// animation on screen, and it is swapped for the next entry once its scaled play time reaches
	/// its duration.
	/// </summary>
	public class SpineBase {
		private List<AnimationBaseInfos> _listAnimation = new List<AnimationBaseInfos>();
		/// <summary>
		/// The most recent looping animation to leave the front of the queue, queued again when a
		/// non-looping one ends with nothing behind it, so the skeleton falls back to its loop.
		/// </summary>
		private AnimationBaseInfos LastAnimation;
		protected float _animationMultiplicator = 1f;
		protected float _animationTimeScale = 1f;
		protected string _sortLayer = "Default";

		protected string _spineResName = null;
		protected bool _isInitializeSpine = false;
		protected Spine.Unity.SkeletonAnimation _skeletonAnimation = null;
		protected Vector3 _curScale;
		protected Color _curColor;
		protected bool _isFight;
		protected float _durationTime = 0;
		protected bool _isPause = false;
		/// <summary>
		/// Game time the front animation started at; below zero until one starts, as the first frame
		/// runs at time zero.
		/// </summary>
		protected float _curStartTime = -1;
		protected float _pauseStartTime;
		protected bool _isLock = false;
		protected int _spineSort = 0;
		/// <summary>
		/// 构造函数
		/// </summary>
		public SpineBase(GameObject vSpineObj, string vMainSpineResName, Vector3 vInitScale, Color vInitColor, bool vIsFight, int vSpineSort) {
			_isPause = false;
			_isLock = false;
			_isInitializeSpine = false;
			_skeletonAnimation = null;
			_spineResName = vMainSpineResName;
			if (vSpineObj != null) {
				_skeletonAnimation = vSpineObj.GetComponent<Spine.Unity.SkeletonAnimation>();
				// Without a SkeletonAnimation component every update returns early, so queued
				// animations never advance.
				_isInitializeSpine = (_skeletonAnimation != null);
				vSpineObj.transform.localScale = vInitScale;
				vSpineObj.transform.localPosition = Vector3.zero;
				vSpineObj.transform.localRotation = Quaternion.identity;
			}
			_curScale = vInitScale;
			_curColor = vInitColor;
			_isFight = vIsFight;
			_spineSort = vSpineSort;

			// Forwards Spine timeline events to EventsEvent for as long as this wrapper lives.
			if (_skeletonAnimation != null && _skeletonAnimation.state != null) {
                 _skeletonAnimation.state.Event += ObtainAnimationEvents;
            }

            InitSpineShader();
            // Both branches register the same updater, so the fight flag changes nothing here.
            if (_isFight) {
				Assets.Common.Scheduler.Instance.AddUpdator(AnimationUpdate);
			}
			else {
				Assets.Common.Scheduler.Instance.AddUpdator(AnimationUpdate);
			}
		}

		/// <summary>
		/// 析构函数
		/// </summary>
		~SpineBase() {
			// Runs on the finalizer thread at garbage collection time, and only for a wrapper that
			// AnimationUpdate has not released; one whose skeleton is destroyed releases itself there.
			if (_isFight) {
				Assets.Common.Scheduler.Instance.RemoveUpdator(AnimationUpdate);
			}
			else {
				Assets.Common.Scheduler.Instance.RemoveUpdator(AnimationUpdate);
			}
			_isPause = false;
			_isLock = false;
			_isInitializeSpine = false;

			if (_skeletonAnimation != null && _skeletonAnimation.state != null) {
                 _skeletonAnimation.state.Event -= ObtainAnimationEvents;
            }
			if (_skeletonAnimation != null) {
				GameObject.Destroy(_skeletonAnimation.gameObject);
				_skeletonAnimation = null;
			}
		}

		/// <summary>
		/// 获取动画名
		/// </summary>
		/// <returns>The animation by index.</returns>
		/// <param name="index">Index.</param>
		public AnimationBaseInfos GetAnimationByIndex(int index) {
			if (_listAnimation == null) {
				return null;
			}
			// A negative index is not checked and throws from the list indexer.
			if (index >= _listAnimation.Count) {
				return null;
			}
			return _listAnimation[index];
		}

		/// <summary>
		/// 获取当前的动作个数
		/// </summary>
		/// <returns>The animation count.</returns>
		public int GetAnimationCount() {
			if (_listAnimation == null) {
				return 0;
			}
			return _listAnimation.Count;
		}

		/// <summary>
		/// 动画驱动
		/// </summary>
		protected virtual void AnimationUpdate() {
			AnimationUpdate(0);
		}

		/// <summary>
		/// 动画驱动
		/// </summary>
		protected virtual void AnimationUpdate(int vTime) {
			// A skeleton that its owner destroyed, or that was never there, releases the wrapper
			// here on the main thread: off the Scheduler, with nothing left for the finalizer.
			if (_skeletonAnimation == null) {
				Assets.Common.Scheduler.Instance.RemoveUpdator(AnimationUpdate);
				GC.SuppressFinalize(this);
				return;
			}
			// While paused the skeleton stands still, and SetPauseStatus moves the start time on by
			// the paused time, so the current animation resumes where it stopped.
			if (_isPause) {
				return;
			}
			if (!_isInitializeSpine) {
				return;
			}
			if (_listAnimation.Count <= 0) {
				return;
			}
			if (_skeletonAnimation == null || _skeletonAnimation.state == null || _skeletonAnimation.state.Data == null) {
				return;
			}

			float vTiemNow = Time.time;
			// Elapsed time is scaled by the speed before it is compared to the clip length; with
			// speed 2 and a 1.5 s clip the swap happens after 0.75 s. A start time below zero means
			// nothing has started yet, so the check is skipped.
			if (_curStartTime >= 0 && (vTiemNow - _curStartTime) * Get_AnimationSpeed >= _durationTime) {
				if (_listAnimation.Count > 0) {
					if (EndEvent != null)
						EndEvent(_listAnimation[0].Name);
					// A looping entry is still removed when its duration passes; it is only
					// remembered as the fallback, and it comes back after the next non-looping
					// animation ends.
					if (_listAnimation[0].IsLoop) {
						LastAnimation = _listAnimation[0];
					}
					else {
						// The fallback is queued only when the ending animation is the last one,
						// so it never jumps ahead of animations already waiting.
						if (_listAnimation.Count <= 1 && LastAnimation != null) {
							_listAnimation.Add(LastAnimation);
						}
					}
					_listAnimation.RemoveAt(0);
				}
				if (_listAnimation.Count > 0) {
					_skeletonAnimation.state.SetAnimation(_listAnimation[0].TrackIndex, _listAnimation[0].Name, _listAnimation[0].IsLoop);
					if (StartEvent != null)
						StartEvent(_listAnimation[0].Name);
					//稳定性检查
					if (_skeletonAnimation.state.Data.SkeletonData != null) {
						if (_skeletonAnimation.state.Data.SkeletonData.FindAnimation(_listAnimation[0].Name) != null) {
							_durationTime = _skeletonAnimation.state.Data.SkeletonData.FindAnimation(_listAnimation[0].Name).duration;
						}
					}

					_curStartTime = Time.time;
				}
			}
			// Fires every tick with the seconds since the front animation started, in unscaled
			// time.
			if (_listAnimation.Count > 0 && AnimationTimeEvent != null) {
				AnimationTimeEvent(_listAnimation[0].Name, vTiemNow - _curStartTime);
			}
		}

		/// <summary>
		/// 向前插入动作, 当前没有动作播放时立即播放动画
		/// </summary>
		/// <param name="vAnimationName">V animation name.</param>
		/// <param name="vIsLoop">If set to <c>true</c> v is loop.</param>
		public virtual bool PushAnimation(string vAnimationName, bool vIsLoop, int vTrackIndex, uint vProprity) {
			if (_isLock) {
				return false;
			}
			if (!CheckIsHaveAnimation(vAnimationName)) {
				return false;
			}


			AnimationBaseInfos vNewAnimationInfo = new AnimationBaseInfos(vAnimationName, vIsLoop, vTrackIndex, vProprity);
			//检查不重复: an animation of the same name already queued counts as the duplicate.
			if (_listAnimation.Exists((AnimationBaseInfos tmpSingleInfo) => tmpSingleInfo.Name == vAnimationName)) {
				return true;
			}
			// An empty queue means nothing is playing, so the new animation starts now and is also
			// inserted below as the front entry.
			if (_listAnimation.Count == 0) {
				_skeletonAnimation.state.SetAnimation(vTrackIndex, vAnimationName, vIsLoop);
				if (StartEvent != null)
					StartEvent(vAnimationName);
				_durationTime = _skeletonAnimation.state.Data.SkeletonData.FindAnimation(vAnimationName).duration;
				_curStartTime = Time.time;
			}
			// Slot 0 is the animation on screen and is never cut off: behind it, the first entry
			// with a strictly lower priority marks where to insert, so equal priorities keep
			// arrival order.
			int vIndex = _listAnimation.FindIndex(Math.Min(1, _listAnimation.Count), (AnimationBaseInfos tmpSingleInfo) => {
				return tmpSingleInfo.Proprity < vProprity;
			}
			);
			if (vIndex == -1) {
				_listAnimation.Add(vNewAnimationInfo);
			}
			else {
				_listAnimation.Insert(vIndex, vNewAnimationInfo);
			}

			return true;
		}

		/// <summary>
		/// 替换整个动作
		/// </summary>
		/// <param name="vAnimationName">V animation name.</param>
		/// <param name="vIsLoop">If set to <c>true</c> v is loop.</param>
		public virtual bool ReplaceAnimation(string vAnimationName, bool vIsLoop) {
			if (_isLock) {
				return false;
			}

			if (!CheckIsHaveAnimation(vAnimationName)) {
				return false;
			}
			// Stored on track 0, where it plays, so a replay as the fallback takes the same track;
			// priority is fixed at 1.
			AnimationBaseInfos vNewAnimationInfo = new AnimationBaseInfos(vAnimationName, vIsLoop, 0, 1);
			// The front entry ends and its place is taken directly; the rest of the queue stays
			// after the new animation.
			if (_listAnimation != null && _listAnimation.Count > 0) {
				if (EndEvent != null)
					EndEvent(_listAnimation[0].Name);
				if (_listAnimation[0].IsLoop) {
					LastAnimation = _listAnimation[0];
				}
				_listAnimation.RemoveAt(0);
			}
			_listAnimation.Insert(0, vNewAnimationInfo);

			// Clearing every track also stops animations other tracks were showing.
			_skeletonAnimation.state.ClearTracks();
			_skeletonAnimation.state.SetAnimation(0, vAnimationName, vIsLoop);
			_durationTime = _skeletonAnimation.state.Data.SkeletonData.FindAnimation(vAnimationName).duration;
			_curStartTime = Time.time;
			return true;
		}

		/// <summary>
		/// 设置动画播放频次
		/// </summary>
		public virtual void SetAnimationMultiplicator(float vMultiplicator) {
			_animationMultiplicator = vMultiplicator;
			if (_skeletonAnimation != null) {
				_skeletonAnimation.timeScale = Get_AnimationSpeed;
			}
		}

		/// <summary>
		/// 设置动画播放长度
		/// </summary>
		public virtual void SetAnimationTimeScale(float vTimeScale) {
			_animationTimeScale = vTimeScale;
			if (_skeletonAnimation != null) {
				_skeletonAnimation.timeScale = Get_AnimationSpeed;
			}
		}

		/// <summary>
		/// 获取动画播放频次
		/// </summary>
		public float Get_AnimationMultiplicator {
			get { return _animationMultiplicator; }
		}

		/// <summary>
		/// 获取Spine动画播放长度
		/// </summary>
		public float Get_AnimationTimeScale {
			get { return _animationTimeScale; }
		}

		/// <summary>
		/// 获取动画播放速度
		/// </summary>
		public float Get_AnimationSpeed {
			// Effective speed; a multiplicator of 2 with a time scale of 0.5 gives 1.
			get { return _animationTimeScale * _animationMultiplicator; }
		}

		/// <summary>
		/// 设置停止状态
		/// </summary>
		public virtual void SetPauseStatus(bool vIsPause = false) {
			if (vIsPause && !_isPause) {
				_pauseStartTime = Time.time;
			}
			else if (!vIsPause && _isPause && _curStartTime >= 0) {
				_curStartTime += Time.time - _pauseStartTime;
			}
			_isPause = vIsPause;
			if (_skeletonAnimation != null) {
				_skeletonAnimation.timeScale = _isPause ? 0 : Get_AnimationSpeed;
			}
		}

		/// <summary>
		/// 设置方向
		/// </summary>
		/// <param name="vIsLeft">If set to <c>true</c> faces left.</param>
		public virtual void SetDirection(bool vIsLeft) {
			if (_skeletonAnimation != null) {
				if (vIsLeft) {
					// Turning 180° around Y mirrors the skeleton, so the scale stays positive.
					_skeletonAnimation.gameObject.transform.rotation = Quaternion.Euler(0, 180, 0);
				}
				else {
					_skeletonAnimation.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
				}
			}
		}

		/// <summary>
		/// 设置人物的整体变色
		/// </summary>
		public virtual void SetColor(Color vColor) {
			_curColor = vColor;
			if (_skeletonAnimation != null) {
				Spine.Slot tmpSlot;
				// The new Color has alpha 1, but the loop replaces it with each slot's own alpha,
				// so only RGB changes and transparency is kept.
				Color tmpColor = new Color(vColor.r, vColor.g, vColor.b);
				for (int i = 0, len = _skeletonAnimation.skeleton.Slots.Count; i < len; i++) {
					tmpSlot = _skeletonAnimation.skeleton.Slots[i];
					if (tmpSlot != null) {
						tmpColor.a = tmpSlot.a;
						tmpSlot.SetColor(tmpColor);
					}
				}
			}
		}

		/// <summary>
		/// 获取当前颜色
		/// </summary>
		public Color Get_CurColor {
			get { return _curColor; }
		}

		/// <summary>
		/// 获取当前缩放
		/// </summary>
		public Vector3 Get_CurScale {
			get { return _curScale; }
		}

		/// <summary>
		/// 淡出事件
		/// </summary>
		public virtual void FadeOut(float vTime = 1f) {

		}

		/// <summary>
		/// 淡入事件
		/// </summary>
		public virtual void FadeIn(float vTime = 1f) {

		}

		/// <summary>
		/// 刷新透明度
		/// </summary>
		public virtual void RefreshAlpha(float vAlpha = 1f) {
			if (_skeletonAnimation != null) {
				// Alpha is clamped to 0..1 and written to every slot, replacing the alpha each
				// slot had before.
				if (vAlpha < 0) {
					vAlpha = 0f;
				}
				if (vAlpha > 1f) {
					vAlpha = 1f;
				}
				Spine.Slot tmpSlot;
				for (int i = 0, len = _skeletonAnimation.skeleton.Slots.Count; i < len; i++) {
					tmpSlot = _skeletonAnimation.skeleton.Slots[i];
					if (tmpSlot != null) {
						tmpSlot.a = vAlpha;
					}
				}
			}
		}

		/// <summary>
		/// 重置层级
		/// </summary>
		public virtual void ResetSortValue(int vSortOrder) {
			_spineSort = vSortOrder;
			// A skeleton without SkeletonAnimation has nothing to sort; the same holds in
			// ResetSortLayer and ResetGameobjectLayer.
			if (_skeletonAnimation != null) {
				CommonFunction.SetSortOrderLayer(_skeletonAnimation.transform, _sortLayer, _spineSort);
			}
		}
		public virtual void ResetSortLayer(string _layer){
			_sortLayer = _layer;
			if (_skeletonAnimation != null) {
				CommonFunction.SetSortOrderLayer(_skeletonAnimation.transform, _sortLayer, _spineSort);
			}
		}
		public virtual void ResetGameobjectLayer(int layer){
			if (_skeletonAnimation != null) {
				CommonFunction.SetObjLayer(_skeletonAnimation.transform, layer);
			}
		}
		/// <summary>
		/// 获取层级
		/// </summary>
		public int Get_SpineSort {
			get { return _spineSort; }
		}

		/// <summary>
		/// 判断是否有指定的动作
		/// </summary>
		/// <returns><c>true</c>, if is have animation was checked, <c>false</c> otherwise.</returns>
		/// <param name="vAnimationName">V animation name.</param>
		public bool CheckIsHaveAnimation(string vAnimationName) {
			if (string.IsNullOrEmpty(vAnimationName)) {
				return false;
			}
			if (_skeletonAnimation == null || _skeletonAnimation.state == null || _skeletonAnimation.state.Data == null || _skeletonAnimation.state.Data.SkeletonData == null) {
				return false;
			}
			return (_skeletonAnimation.state.Data.SkeletonData.FindAnimation(vAnimationName) != null);
		}

		/// <summary>
		/// 获取该精灵名称
		/// </summary>
		public string Get_SpineResName {
			get { return _spineResName; }
		}

		/// <summary>
		/// 是否初始化成功
		/// </summary>
		public bool Get_IsInitializeSpine {
			get { return _isInitializeSpine; }
		}

		/// <summary>
		/// 返回Spine动画组件
		/// </summary>
		public Spine.Unity.SkeletonAnimation Get_SkeletonAnimation {
			get { return _skeletonAnimation; }
		}

		/// <summary>
		/// 检查是否骨骼修改重建了
		/// </summary>
		private void CheckWholeBoneIndexAndName() {
			if (_skeletonAnimation != null) {
				if (_skeletonAnimation.skeleton != null) {
					foreach (Spine.BoneData tmpBoneData in _skeletonAnimation.skeleton.data.bones) {
						Debug.LogError(string.Format("[{0}, {1}]", tmpBoneData.index, tmpBoneData.name));
					}
				}
			}
		}
		/// <summary>
		/// 获取动作播放事件
		/// </summary>
		/// <param name="animationName">动作名</param>
		/// <param name="time">当前时间</param>
		public delegate void AnimationDelegate (string animationName, float time);
		/// <summary>
		/// 获取动作播放完成事件
		/// </summary>
		/// <param name="animationName">动作名</param>
		public delegate void EndDelegate (string animationName);
		/// <summary>
		/// 获取动作播放中事件
		/// </summary>
		/// <param name="animationName">动作名</param>
		/// <param name="eventName">事件名</param>
		public delegate void EventsDelegate (string animationName, string eventName);
		/// <summary>
		/// 获取动作动作开始事件
		/// </summary>
		/// <param name="animationName">动作名</param>
		public delegate void StartDelegate (string animationName);
		public event AnimationDelegate AnimationTimeEvent;
		public event EventsDelegate EventsEvent;
		public event EndDelegate EndEvent;
		public event StartDelegate StartEvent;

		/// <summary>
		/// 播放中
		/// </summary>
		public bool Get_IsPlaying {
			get {
				// True once an animation has started and while its scaled duration has not passed.
				return (_curStartTime >= 0) && ((Time.time - _curStartTime) * Get_AnimationSpeed < _durationTime);
			}
		}

		/// <summary>
		/// 播放周期时间
		/// </summary>
		public float Get_DurationTime {
			get { return _durationTime; }
		}

		/// <summary>
		/// 获取暂停状态
		/// </summary>
		public bool Get_IsPause {
			get { return _isPause; }
		}

		/// <summary>
		/// 获取开始播放时间
		/// </summary>
		public float Get_CurStartTime {
			get { return _curStartTime; }
		}

		/// <summary>
		/// 获取播放锁定判断
		/// </summary>
		public bool Get_IsLock {
			get { return _isLock; }
		}

		/// <summary>
		/// 获取动作播放事件
		/// </summary>
		/// <param name="vTrackEntry">动作轨道</param>
		/// <param name="vEvent">事件</param>
		private void ObtainAnimationEvents(Spine.TrackEntry vTrackEntry, Spine.Event vEvent) {
			// The first argument is the track entry's string form, not a bare animation name.
			if (EventsEvent != null)
				EventsEvent(vTrackEntry.ToString(), vEvent.data.name);
		}

		//初始化spine的shader
		private void InitSpineShader() {

		}
	}
}
