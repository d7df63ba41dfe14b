/*
 * Tests map loading frame by frame. The first Update initializes the map bundle list, and later
 * frames poll LoadBundle for map ID 1 until it reports 1, then create the zone and object bundles.
 * Ten seconds after that, the map data is destroyed once.
 */
using UnityEngine;


namespace ObleBex
{
    public class TestMapLoadingScript : MonoBehaviour
    {
        void Start()
        {
        }

        private void Destroy()
        {
            CMapDataManager.GetInstance.Destroy();
        }

        private bool bMapListSeccess = false;
        /// <summary>
        /// Starts true so that no polling happens before InitMapBundle runs in the first Update.
        /// </summary>
        private bool bRendSeccess = true;

        void Update()
        {
            if (false == bMapListSeccess)
            {
                bMapListSeccess = true;
                bRendSeccess = false;

                CMapLoadManager.GetInstance.InitMapBundle();
            }

            if (false == bRendSeccess)
            {
                uint ID = 1;

                float fSize = CMapLoadManager.GetInstance.LoadBundle(ID);

                if ( 1.0f <= fSize )
                {
                    bRendSeccess = true;

                    CMapLoadManager.GetInstance.CreateZoneBundle();
                    CMapLoadManager.GetInstance.CreateObjBundle();
                }
            }
                       
            if (bRendSeccess)
            {            
                // Time accumulates only after loading has finished.
                time += Time.deltaTime;
            }

            // bDel ensures the destroy runs only once.
            if (false == bDel && 10.0f < time )
            {
               CMapDataManager.GetInstance.Destroy();

               bDel = true;
            }
        }

        float time = 0.0f;
        bool bDel = false;
    };
}
