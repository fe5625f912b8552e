using UnityEngine;
//script non utilise mais garde en cas de besoin pour overide animation.
public class AnimationClipOverrides : MonoBehaviour
{
    [SerializeField]
    private AnimationClipOverride[] clipOverrides;
 
    // Use this for initialization
    public void Init(Animator animator)
    {
        Debug.Log("Init");
        AnimatorOverrideController overrideController = new AnimatorOverrideController();
        overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
        foreach(AnimationClipOverride clip in clipOverrides)
            overrideController[clip.clipNamed] = clip.overrideWith;
        // set the animators controller to our new override controller.
        animator.runtimeAnimatorController = overrideController;
    }
 
    // This class allows us to select clips to override via a readable interface.
    [System.Serializable]
 
    private class AnimationClipOverride
    {
        public string clipNamed = string.Empty;
        /// <summary>
        /// The field initializer creates an empty AnimationClip.
        /// </summary>
        public AnimationClip overrideWith = new AnimationClip();
    }
}
