/*
 * Contract for producing a FigureUV from a PlaneXYZ argument.
 */
using com.renvonix.geometry;


namespace com.renvonix.design{
public interface IPlanarFigureProducer{
	FigureUV getPlanarFigure(PlaneXYZ plane);
}}
