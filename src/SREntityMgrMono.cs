/*
 * Lazily created, scene-persistent behaviour that destroys queued game objects on later frames,
 * one per Update. The queue is locked on push, dequeue and clear. Once the component has been
 * disabled, Instance returns null when no live instance is held, so a lookup during shutdown does
 * not create a new one.
 */
using System.Collections.Generic;

using UnityEngine;
namespace ASETool
{
    class SREntityMgrMono: MonoBehaviour
    {
        private static SREntityMgrMono m_Instance = null;

        /// <summary>
        /// Set in OnDisable and never cleared in this class.
        /// </summary>
        private static bool m_InDestroyState = false;

        public void Init()
        { 
        }

        public static SREntityMgrMono Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    if (m_InDestroyState == true)
                    {
                        return null;
                    }

                    string strName = "SREntityMgr";
                    // Reuses an existing object named SREntityMgr before creating one.
                    GameObject gameObject = GameObject.Find(strName);
                    if (gameObject == null)
                    {
                        gameObject = new GameObject(strName);
                    }

                    m_Instance = gameObject.AddComponent<SREntityMgrMono>();
                    // Keeps the holder, and with it the queue, across scene loads.
                    DontDestroyOnLoad(gameObject);
                }

                return m_Instance;
            }
        }

        private void OnDisable()
        {
            m_InDestroyState = true;
        }

        Queue<GameObject> m_ReadyToDelete = new Queue<GameObject>();


        void Update()
        {
            lock (m_ReadyToDelete)
            {
                if (m_ReadyToDelete.Count <= 0)
                {
                    return;
                }

                // One object is destroyed per frame, so ten queued objects take ten frames to
                // clear.
                var obj = m_ReadyToDelete.Dequeue();

                // An object already destroyed elsewhere compares equal to null under Unity's ==
                // and is skipped.
                if (obj != null)
                {
                    GameObject.DestroyObject(obj);
                }
            }
        }

        void OnDestroy()
        {
            lock (m_ReadyToDelete)
            {
                // Objects still queued when this behaviour is destroyed are dropped without being
                // destroyed.
                m_ReadyToDelete.Clear();
            }
        }

        public void PushReadyToDelete(GameObject go)
        {

            if (go == null)
            {
                return;
            }

            lock (m_ReadyToDelete)
            {
                m_ReadyToDelete.Enqueue(go);
            }
        }

    }
}
