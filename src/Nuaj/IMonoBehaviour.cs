/*
 * Unity lifecycle callbacks as an interface, callable through a reference.
 */
namespace Nuaj {
    public interface IMonoBehaviour {
        void OnDestroy();
        void Awake();
        void Start();
        void OnEnable();
        void OnDisable();

        void Update();
    }
}
