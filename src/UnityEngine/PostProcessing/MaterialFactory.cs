/*
 * Caches one Material per shader name, built on first request from Shader.Find, and destroys all
 * of them together in Dispose.
 */
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : System.IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            // A shader that can't be found throws, and nothing is cached, so the next call
            // searches again.
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                if (shader == null)
                    throw new System.ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps the text after the last slash, so "A/B/Blur" gives "PostFX -
                // Blur" and a name without a slash is kept whole.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            var enumerator = m_Materials.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var material = enumerator.Current.Value;
                GraphicsUtils.Destroy(material);
            }

            // Clearing the cache lets a later Get build new materials instead of returning
            // destroyed ones.
            m_Materials.Clear();
        }
    }
}
