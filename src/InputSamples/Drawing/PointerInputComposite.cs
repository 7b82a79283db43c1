/*
 * Defines an Input System binding composite that gathers a pointer's contact, position, tilt,
 * radius, pressure, twist and id into one PointerInput value. Each int field is a part index that
 * the Input System fills when bindings resolve, and ReadValue uses those indices to read each part
 * from the context. Optional readings that come back zero become null, so consumers can tell an
 * absent sensor from a real value. Register runs at startup through RuntimeInitializeOnLoadMethod
 * so that actions can use the composite.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Layouts;
using UnityEngine.InputSystem.Utilities;

namespace InputSamples.Drawing
{
    // A composite of controls that can be bound to in actions as a unit.
    public class PointerInputComposite : InputBindingComposite<PointerInput>
    {
        [InputControl(layout = "Button")]
        public int contact = 0;
        [InputControl(layout = "Vector2")]
        public int position = 0;
        [InputControl(layout = "Vector2")]
        public int tilt = 0;
        [InputControl(layout = "Vector2")]
        public int radius = 0;
        [InputControl(layout = "Axis")]
        public int pressure = 0;
        [InputControl(layout = "Axis")]
        public int twist = 0;
        [InputControl(layout = "Integer")]
        public int inputId = 0;

        public override PointerInput ReadValue(ref InputBindingCompositeContext context)
        {
            var contactValue = context.ReadValueAsButton(contact);
            var inputIdValue = context.ReadValue<int>(inputId);
            var pressureValue = context.ReadValue<float>(pressure);
            // When several controls are bound to one Vector2 part, the comparer keeps the one with
            // the largest magnitude.
            var radiusValue = context.ReadValue<Vector2, Vector2MagnitudeComparer>(radius);
            var tiltValue = context.ReadValue<Vector2, Vector2MagnitudeComparer>(tilt);
            var positionValue = context.ReadValue<Vector2, Vector2MagnitudeComparer>(position);
            var twistValue = context.ReadValue<float>(twist);

            return new PointerInput()
            {
                Contact = contactValue,
                InputId = inputIdValue,
                Position = positionValue,
                Tilt = tiltValue != default(Vector2) ? tiltValue : (Vector2?)null,
                Pressure = pressureValue > 0f ? pressureValue : (float?)null,
                Radius = radiusValue.sqrMagnitude > 0f ? radiusValue : (Vector2?)null,
                Twist = twistValue > 0f ? twistValue : (float?)null,
            };
        }

        [RuntimeInitializeOnLoadMethod]
        private static void Register()
        {
            InputSystem.RegisterBindingComposite<PointerInputComposite>();
        }
    }
}
