/*
 * Checks that the factory caches one material per shader until Dispose and rejects unknown
 * shaders.
 */
using System;
using UnityEngine.PostProcessing;
using Xunit;

public class MaterialFactoryTests
{
	[Fact]
	public void DaUnMaterialPorShaderHastaDispose()
	{
		var factory = new MaterialFactory();
		var color = factory.Get("Unlit/Color");
		var standard = factory.Get("Standard");
		// Names keep only the text after the last slash.
		Assert.Equal(("PostFX - Color", "PostFX - Standard"), (color.name, standard.name));
		Assert.Same(color, factory.Get("Unlit/Color"));
		factory.Dispose();
		// Destroyed materials compare equal to null although the references remain.
		Assert.True(color == null && standard == null);
		var nuevo = factory.Get("Unlit/Color");
		Assert.NotSame(color, nuevo);
		Assert.True(nuevo != null);
	}

	[Fact]
	public void UnShaderDesconocidoLanzaArgumentException()
	{
		var factory = new MaterialFactory();
		Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Nope"));
		// Repeating the call confirms a failed lookup isn't cached.
		Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Nope"));
	}
}
