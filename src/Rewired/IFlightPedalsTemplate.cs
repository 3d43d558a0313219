/*
 * Rewired controller template for flight pedals, exposing the left pedal, the right pedal and the
 * slide as template axes.
 */
using UnityEngine;
using Rewired;
using Rewired.Data;
using Rewired.Interfacing;
using Rewired.Utils;
using Rewired.Utils.Attributes;

namespace Rewired {
    public interface IFlightPedalsTemplate : IControllerTemplate {
        IControllerTemplateAxis leftPedal { get; }
        IControllerTemplateAxis rightPedal { get; }
        IControllerTemplateAxis slide { get; }
    }
}
