/*
 * Static helpers that blend between two or more values by a parameter t meant to lie in [0,1].
 * They cover linear blends for ints, floats, vectors, quaternions (spherical) and matrices (entry
 * by entry), a cubic ease curve, and cubic Bezier, Catmull-Rom and Hermite curves on Vector3.
 * Every overload except Smmotstep checks t first; on a t outside [0,1] it logs an error and
 * returns a fallback (0, a zero vector or matrix, or the identity quaternion) instead of throwing.
 * No method keeps state.
 */
using UnityEngine;

public class Interpolation
{
	/// <summary>
	/// The cubic 3t²−2t³ keeps 0→0 and 1→1 with zero slope at both ends; e.g. t=0.25 gives
	/// 0.1875−0.03125=0.15625.
	/// </summary>
	private static float SmmothStepCubic(float t) {
		return 3*t*t -2*t*t*t;
	}

	/// <summary>
	/// Eases t first, then blends linearly, so the result moves slowly near p0 and p1 and fastest
	/// midway; t is not range-checked here.
	/// </summary>
	public static float Smmotstep(float p0,float p1, float t) {
		t = SmmothStepCubic(t);
		return p0 * (1-t) + p1 * t;
	}
	public static Vector2 Smmotstep(Vector2 p0,Vector2 p1, float t) {
		return Vector2.Lerp(p0,p1,SmmothStepCubic(t));
	}
	public static Vector3 Smmotstep(Vector3 p0,Vector3 p1, float t) {
		return Vector3.Lerp(p0,p1,SmmothStepCubic(t));
	}

	public static int LinearInterpolation(int p0,int p1, float t) {
		if (t>1.0f || t<0.0f) {
			Log.Error(string.Format("Interpolation.LinearInterpolation Failed,Invalied t,t={0}",t));
			return 0;
		}
		// The cast truncates toward zero, so p0=0, p1=3, t=0.5 gives 1.5 and returns 1.
		return (int)(p0 * (1-t) + p1 * t);
	}

	public static float LinearInterpolation(float p0,float p1, float t) {
		if (t>1.0f || t<0.0f) {
			Log.Error(string.Format("Interpolation.LinearInterpolation Failed,Invalied t,t={0}",t));
			return 0;
		}
		return p0 * (1-t) + p1 * t;
	}

	public static Vector3 LinearInterpolation(Vector2 p0,Vector2 p1, float t) {
		if (t>1.0f || t<0.0f) {
			Log.Error(string.Format("Interpolation.LinearInterpolation Failed,Invalied t,t={0}",t));
			return Vector2.zero;
		}
		// The Vector2 result is widened to the Vector3 return type with z set to 0.
		return Vector2.Lerp(p0,p1,t);
	}

	public static Vector3 LinearInterpolation(Vector3 p0,Vector3 p1, float t) {
		if (t>1.0f || t<0.0f) {
			Log.Error(string.Format("Interpolation.LinearInterpolation Failed,Invalied t,t={0}",t));
			return Vector3.zero;
		}
		return Vector3.Lerp(p0,p1,t);
	}

	public static Quaternion LinearInterpolation(Quaternion p0,Quaternion p1, float t) {
		if (t>1.0f || t<0.0f) {
			Log.Error(string.Format("Interpolation.LinearInterpolation Failed,Invalied t,t={0}",t));
			return Quaternion.identity;
		}
		// Slerp blends along the arc between the rotations rather than component by component.
		return Quaternion.Slerp(p0,p1,t);
	}

	public static Matrix4x4 LinearInterpolation(Matrix4x4 p0,Matrix4x4 p1, float t) {
		if (t>1.0f || t<0.0f) {
			Log.Error(string.Format("Interpolation.LinearInterpolation Failed,Invalied t,t={0}",t));
			return Matrix4x4.zero;
		}
		// Each of the 16 entries is blended on its own with weights s=1−t and t, so t=0 returns
		// p0's entries and t=1 returns p1's.
		float s = 1 - t;
		Matrix4x4 m = new Matrix4x4();
		m.m00 = p0.m00 * s + p1.m00 * t;
		m.m01 = p0.m01 * s + p1.m01 * t;
		m.m02 = p0.m02 * s + p1.m02 * t;
		m.m03 = p0.m03 * s + p1.m03 * t;
		
		m.m10 = p0.m10 * s + p1.m10 * t;
		m.m11 = p0.m11 * s + p1.m11 * t;
		m.m12 = p0.m12 * s + p1.m12 * t;
		m.m13 = p0.m13 * s + p1.m13 * t;
		
		m.m20 = p0.m20 * s + p1.m20 * t;
		m.m21 = p0.m21 * s + p1.m21 * t;
		m.m22 = p0.m22 * s + p1.m22 * t;
		m.m23 = p0.m23 * s + p1.m23 * t;
		
		m.m30 = p0.m30 * s + p1.m30 * t;
		m.m31 = p0.m31 * s + p1.m31 * t;
		m.m32 = p0.m32 * s + p1.m32 * t;
		m.m33 = p0.m33 * s + p1.m33 * t;
		return m;
	}

	public static Vector3 BizierInterpolation(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		if (t > 1.0f || t < 0.0f) {
			Log.Error(string.Format("Interpolation.BizierInterpolation Failed,Invalied t,t={0}",t));
			return Vector3.zero;
		}
		// Cubic Bernstein weights (1−t)³, 3t(1−t)², 3t²(1−t), t³: the curve starts at p0, ends at
		// p3, and is pulled toward p1 and p2. At t=0.5 the weights are 0.125, 0.375, 0.375, 0.125.
		float invert = 1-t;
		float square = invert * invert;
		float power = square * invert;
		float tpow2 = t*t;
		float tpow3 = tpow2*t;
		return p0*power + p1*3.0f*t*square + p2*3.0f*tpow2*invert + p3*tpow3;
	}

	public static Vector3 CutmulRomInterpolation(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		if (t > 1.0f || t < 0.0f) {
			Log.Error(string.Format("Interpolation.CutmulRomInterpolation Failed,Invalied t,t={0}",t));
			return Vector3.zero;
		}
		// This segment passes through p1 at t=0 and p2 at t=1 (at t=1 the p0, p1 and p3 terms
		// cancel, leaving 2·p2·0.5); p0 and p3 only shape the tangents.
		float tpow2 = t*t;
		float tpow3 = tpow2*t;
		return 0.5f*((2.0f*p1)+(p2-p0)*t+(2.0f*p0-5.0f*p1+4*p2-p3)*tpow2+(3.0f*(p1-p2)+p3-p0)*tpow3);
	}

	public static Vector3 HermitInterpolation(Vector3 p0, Vector3 tangent0, Vector3 p1, Vector3 tangent1, float t)
	{
		// This check logs through Debug.LogError directly, so Log.Level does not filter it.
		if (t > 1.0f || t < 0.0f) {
			Debug.LogError(string.Format("Interpolation.CutmulRomInterpolation Failed,Invalied t,t={0}",t));
			return Vector3.zero;
		}
		// Hermite basis: at t=0 only p0's weight is 1 and at t=1 only p1's, while tangent0 and
		// tangent1 set the curve's direction at each end.
		float tpow2 = t*t;
		float tpow3 = tpow2*t;
		return (2.0f*tpow3-3.0f*tpow2+1.0f)*p0 + (tpow3-2.0f*tpow2+t)*tangent0 +(-2.0f*tpow3+3.0f*tpow2)*p1 +(tpow3-tpow2)*tangent1;
	}
}
