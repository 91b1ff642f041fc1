using System;
using System.Collections.Generic;
using UnityEngine;

namespace SuperSpine {
	/// <summary>
	/// 骨骼的管理类，动态切换骨骼
	/// 继承base是保证是骨骼的向下兼容性，直接调用基类的方法。骨骼管理类部分专门做骨骼管理
	/// </summary>
	public class SpineOperate : SpineBase {
		/// <summary>
		/// Child skeletons keyed by an int that also acts as their draw-order offset from this
		/// skeleton's sort value.
		/// </summary>
		private Dictionary<int, SpineBase> _dicChildSpine = new Dictionary<int, SpineBase>();

		/// <summary>
		/// 构造函数
		/// </summary>
		public SpineOperate(GameObject vMainSpineObj, string vMainSpineResName, Vector3 vInitScale, Color vInitColor, bool vIsFight, int vSpineSort, Dictionary<int, string> vDicSpineObjName = null)
			: base(vMainSpineObj, vMainSpineResName, vInitScale, vInitColor, vIsFight, vSpineSort) {
			// Children load asynchronously, so for a while after construction they are missing
			// from the dictionary and are not sent calls.
			InitOperate(vMainSpineObj, vInitColor, vIsFight, vDicSpineObjName);
		}

		/// <summary>
		/// 构造，因C#语言的属性，不能传递引用类型的函数，因为后续提供构造
		/// </summary>
		public static SpineOperate Create(GameObject vMainSpineObj, string vMainSpineResName, bool vIsFight = false, int vSpineSort = 0, Dictionary<int, string> vDicSpineObjName = null) {
			return new SpineOperate(vMainSpineObj, vMainSpineResName, Vector3.one, Color.white, vIsFight, vSpineSort, vDicSpineObjName);
		}

		~SpineOperate() {
			if (_dicChildSpine != null) {
				if (_dicChildSpine.Count > 0) {
					// Walks keys 0..Count-1 only, so other keys are skipped; the Clear after it
					// removes every entry anyway.
					for (int i = 0; i < _dicChildSpine.Count; i++) {
						if (_dicChildSpine.ContainsKey(i) && _dicChildSpine[i] != null) {
							_dicChildSpine[i] = null;
						}
					}
				}
				_dicChildSpine.Clear();
				_dicChildSpine = null;
			}
		}

		/// <summary>
		/// 向前插入动作, 当前没有动作播放时立即播放动画
		/// </summary>
		/// <param name="vAnimationName">V animation name.</param>
		/// <param name="vIsLoop">If set to <c>true</c> v is loop.</param>
		public override bool PushAnimation(string vAnimationName, bool vIsLoop, int vTrackIndex, uint vProprity) {
			// Children get the call first and their return values are ignored; only the main
			// skeleton's result is returned.
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.PushAnimation(vAnimationName, vIsLoop, vTrackIndex, vProprity);
					}
				}
			}
			return base.PushAnimation(vAnimationName, vIsLoop, vTrackIndex, vProprity);
		}

		/// <summary>
		/// 替换整个动作
		/// </summary>
		/// <param name="vAnimationName">V animation name.</param>
		/// <param name="vIsLoop">If set to <c>true</c> v is loop.</param>
		public override bool ReplaceAnimation(string vAnimationName, bool vIsLoop) {
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.ReplaceAnimation(vAnimationName, vIsLoop);
					}
				}
			}
			return base.ReplaceAnimation(vAnimationName, vIsLoop);
		}

		/// <summary>
		/// 设置动画播放频次
		/// </summary>
		public override void SetAnimationMultiplicator(float vMultiplicator) {
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.SetAnimationMultiplicator(vMultiplicator);
					}
				}
			}
			base.SetAnimationMultiplicator(vMultiplicator);
		}

		/// <summary>
		/// 设置动画播放长度
		/// </summary>
		public override void SetAnimationTimeScale(float vTimeScale) {
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.SetAnimationTimeScale(vTimeScale);
					}
				}
			}
			base.SetAnimationTimeScale(vTimeScale);
		}

		/// <summary>
		/// 设置shader变色 暂时弃用
		/// </summary>
		public void SetCharacterColor(Color vColor) {
			var mesh = _skeletonAnimation.transform.GetComponent<MeshRenderer>();
			if (mesh != null) {
				// Each call clones the material and destroys the instance it replaces.
				Material newMat = new Material(mesh.material);
				GameObject.Destroy(mesh.material);
				mesh.material = newMat;
				mesh.material.SetColor("_Color", vColor);
				newMat.name = Time.time.ToString();
			}
		}

		/// <summary>
		/// 设置所有骨骼停止状态
		/// </summary>
		public override void SetPauseStatus(bool vIsPause = false) {
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.SetPauseStatus(vIsPause);
					}
				}
			}
			base.SetPauseStatus(vIsPause);
		}

		/// <summary>
		/// 设置方向
		/// </summary>
		/// <param name="vIsLeft">If set to <c>true</c> faces left.</param>
		public override void SetDirection(bool vIsLeft) {
			// The main skeleton turns first, so that each child, turned in world rotation, faces
			// the main's way.
			base.SetDirection(vIsLeft);
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.SetDirection(vIsLeft);
					}
				}
			}
		}

		/// <summary>
		/// 设置人物的整体变色
		/// </summary>
		public override void SetColor(Color vColor) {
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.SetColor(vColor);
					}
				}
			}
			base.SetColor(vColor);
		}

		/// <summary>
		/// 淡出事件
		/// </summary>
		public override void FadeOut(float vTime = 1f) {
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.FadeOut(vTime);
					}
				}
			}
			base.FadeOut(vTime);
		}

		/// <summary>
		/// 淡入事件
		/// </summary>
		public override void FadeIn(float vTime = 1f) {
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.FadeIn(vTime);
					}
				}
			}
			base.FadeIn(vTime);
		}

		/// <summary>
		/// 刷新透明度
		/// </summary>
		public override void RefreshAlpha(float vAlpha = 1f) {
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.RefreshAlpha(vAlpha);
					}
				}
			}
			base.RefreshAlpha(vAlpha);
		}

		/// <summary>
		/// 重置层级
		/// </summary>
		public override void ResetSortValue(int vSortOrder) {
			// The main sort goes to every renderer under the main object, so the children are
			// sorted after it.
			base.ResetSortValue(vSortOrder);
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						// Each child keeps its key as an offset: base 10 with key 2 sorts at 12.
						tmpSingleInfo.Value.ResetSortValue(vSortOrder + tmpSingleInfo.Key);
					}
				}
			}
		}

		/// <summary>
		/// 重置层级
		/// </summary>
		public override void ResetSortLayer(string _layer) {
			base.ResetSortLayer(_layer);
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null) {
						tmpSingleInfo.Value.ResetSortLayer(_layer);
					}
				}
			}
		}

		/// <summary>
		/// 获取骨骼栈最高层级
		/// </summary>
		public int GetMaxSort() {
			int vSort = _spineSort;
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null && vSort < tmpSingleInfo.Value.Get_SpineSort) {
						vSort = tmpSingleInfo.Value.Get_SpineSort;
					}
				}
			}
			return vSort;
		}

		/// <summary>
		/// 获取骨骼栈最低层级
		/// </summary>
		public int GetMinSort() {
			int vSort = _spineSort;
			if (_dicChildSpine != null) {
				foreach (KeyValuePair<int, SpineBase> tmpSingleInfo in _dicChildSpine) {
					if (tmpSingleInfo.Value != null && vSort > tmpSingleInfo.Value.Get_SpineSort) {
						vSort = tmpSingleInfo.Value.Get_SpineSort;
					}
				}
			}
			return vSort;
		}

		/// <summary>
		/// 变更某一骨骼
		/// </summary>
		public void ReplaceSingleSpine(int vKey, string vResName) {
			if (!string.IsNullOrEmpty(vResName)) {
				// Returns early when the child already shows this resource, so only a missing child
				// or one with another resource is loaded.
				if (_dicChildSpine.ContainsKey(vKey) && _dicChildSpine[vKey] != null && _dicChildSpine[vKey].Get_SpineResName.Equals(vResName)) {
					return;
				}
				CreateSingleSpine(vKey, vResName, _curColor, _isFight);
			}
		}

		/// <summary>
		/// 变更所有骨骼
		/// </summary>
		public void ReplaceSpines(Dictionary<int, string> vDicReplaces) {
			if (vDicReplaces != null) {
				foreach (KeyValuePair<int, string> tmpSingleInfo in vDicReplaces) {
					ReplaceSingleSpine(tmpSingleInfo.Key, tmpSingleInfo.Value);
				}
			}
		}

		//=====================================private region=================================================================

		/// <summary>
		/// 初始化子类
		/// </summary>
		private void InitOperate(GameObject vMainSpineObj, Color vInitColor, bool vIsFight, Dictionary<int, string> vDicSpineObjName = null) {
			if (vDicSpineObjName != null && vDicSpineObjName.Count > 0) {
				foreach (KeyValuePair<int, string> tmpSingleInfo in vDicSpineObjName) {
					CreateSingleSpine(tmpSingleInfo.Key, tmpSingleInfo.Value, vInitColor, vIsFight);
				}
			}
		}

		/// <summary>
		/// 加载单个骨骼
		/// </summary>
		private void CreateSingleSpine(int vKey, string vResName, Color vInitColor, bool vIsFight) {
			// The old child's GameObject is destroyed at once, and the child releases itself at its
			// next update; the key stays empty until the request returns.
			if (!string.IsNullOrEmpty(vResName)) {
				if (_dicChildSpine.ContainsKey(vKey)) {
					SpineBase vOldSpine = _dicChildSpine[vKey];
					if (vOldSpine != null) {
						if (vOldSpine.Get_SkeletonAnimation != null) {
							GameObject.Destroy(vOldSpine.Get_SkeletonAnimation.gameObject);
						}
					}
					_dicChildSpine[vKey] = null;
				}
                Singleton<ResourceManager>.Instance.RequestRole(vResName, (GameObject vSpineObj) => {
					if (vSpineObj != null) {
						// Inside the callback _skeletonAnimation is used without a null check, and
						// it is null if the main object has no SkeletonAnimation.
						CommonFunction.SetObjLayer(vSpineObj.transform, _skeletonAnimation.gameObject.layer);
						vSpineObj.transform.SetParent(_skeletonAnimation.transform);
						vSpineObj.transform.localEulerAngles = Vector3.zero;
						vSpineObj.transform.localPosition = Vector3.zero;
						vSpineObj.transform.localScale = Vector3.one;

						// The child's sort is the main sort plus its key, matching ResetSortValue.
						_dicChildSpine[vKey] = new SpineBase(vSpineObj, vResName, Vector3.one, vInitColor, vIsFight, _spineSort + vKey);
					}
				}, vIsFight);
			}
		}
	}
}
